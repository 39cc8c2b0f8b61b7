/*
 * Tests the screen-space followers, the fight number figure, the drag and drop listeners and the
 * TweenJump tweener. They run on 30 frames per second under a main camera at the origin looking
 * along +Z. PositionUtil maps the screen centre and the world point (0,0,10) both to UI (640,360),
 * and most expected positions are that point, or a PositionUtil result, plus the configured
 * offsets. Near comes from WorldTests and compares vectors within 1e-3.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static WorldTests;

public class UITests
{
    // A main camera at the origin looking along +Z: a point straight ahead lands on the screen centre.
    static void MainCamera()
    {
        GameObject go = new GameObject("Main Camera", typeof(Camera));
        go.tag = "MainCamera";
    }

    /// <summary>
    /// Places a target at depth 10 straight ahead, shifted sideways by x.
    /// </summary>
    static Transform Target(float x)
    {
        Transform t = new GameObject("target").transform;
        t.position = new Vector3(x, 0f, 10f);
        return t;
    }

    static RectTransform Label(string name)
    {
        return (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
    }

    [Fact]
    public void FightFigureRisesFreezesAndIsDisposed()
    {
        EngineLoop.Reset();
        MainCamera();
        Transform target = Target(0f);
        RectTransform rt = Label("number");
        FightFigureComponent ffc = FightFigureComponent.Get(rt);
        // Get returns the component already on the label on repeat calls.
        Assert.Same(ffc, FightFigureComponent.Get(rt));
        int disposed = 0;
        // With these parameters the label is 10 right and 50 up from its offset anchor at 15
        // frames (0.5 s). At 24 frames (0.8 s) it has moved 16 right with its height unchanged. By
        // 31 frames the dispose callback has run once and the component has stopped.
        ffc.SetParams(1f, 20f, 200f, -400f, 0.5f, false, () => disposed++);
        ffc.SetTarget(target);
        ffc.SetUIOffset(10f, 0f);
        ffc.SetWorldOffsetY(1f);
        ffc.SetWorldOffsetXZ(0f, 0f);
        ffc.Run();
        // Anchor is the target raised by the world Y offset of 1, projected into UI space.
        Vector2 anchor = PositionUtil.WorldPos2UIPosWithScale(new Vector3(0f, 1f, 10f));
        EngineLoop.Frames(15);
        Near(anchor + new Vector2(10f + 10f, 50f), rt.anchoredPosition);
        EngineLoop.Frames(9);
        Near(anchor + new Vector2(10f + 16f, 50f), rt.anchoredPosition);
        EngineLoop.Frames(7);
        Assert.Equal(1, disposed);
        Assert.False(ffc._isRunning);
    }

    [Fact]
    public void FightFigureScreenCentreAndLostTarget()
    {
        EngineLoop.Reset();
        MainCamera();
        Screen.SetResolution(1920, 1080, false);
        RectTransform rt = Label("centre");
        FightFigureComponent ffc = FightFigureComponent.Get(rt);
        // With no target and true as the sixth argument the label lands at (640,390): the centre
        // (640,360) plus the UI offset of 30.
        ffc.SetParams(1f, 0f, 0f, 0f, 0f, true, null);
        ffc.SetUIOffset(0f, 30f);
        ffc.Run();
        EngineLoop.Frame();
        Near(new Vector2(640f, 390f), rt.anchoredPosition);

        Transform target = Target(0f);
        int missed = 0;
        ffc._targetMissCallback = () => missed++;
        ffc.SetParams(1f, 0f, 0f, 0f, 0f, false, null);
        ffc.SetTarget(target);
        ffc.Run();
        // Losing the target calls _targetMissCallback once and stops the figure.
        Object.DestroyImmediate(target.gameObject);
        EngineLoop.Frames(2);
        Assert.Equal(1, missed);
        Assert.False(ffc._isRunning);
    }

    [Fact]
    public void UIFollowersTrackTargetsByUid()
    {
        EngineLoop.Reset();
        MainCamera();
        Transform target = Target(0f);
        RectTransform rt = Label("name");
        ObjectFollower2D of = ObjectFollower2D.Begin(rt, target);
        of.SetUIOffset(5f, 5f);
        EngineLoop.Frame();
        // The centre (640,360) plus the UI offset (5,5).
        Near(new Vector2(645f, 365f), rt.anchoredPosition);
        of.SetHide(true);
        of.SetVisible(false);
        of.SetHide(false);
        // SetVisible(false) wins over SetHide(false): the label stays inactive until
        // SetVisible(true).
        Assert.False(rt.gameObject.activeSelf);
        of.SetVisible(true);
        Assert.True(rt.gameObject.activeSelf);
        of.Stop();
        target.position = new Vector3(1f, 0f, 10f);
        EngineLoop.Frame();
        // After Stop the label keeps its place while the target moves.
        Near(new Vector2(645f, 365f), rt.anchoredPosition);

        ObjectFollower2DManager mgr = ObjectFollower2DManager.Get(new GameObject("mgr"));
        Assert.Same(mgr, ObjectFollower2DManager.Get(mgr.gameObject));
        RectTransform a = Label("a"), b = Label("b"), c = Label("c");
        Transform tb = Target(0f), tc = Target(0f);
        List<string> misses = new List<string>();
        mgr.targetMissCallback = (uid, lostTarget) => misses.Add(uid + ":" + lostTarget);
        mgr.AddObjectFollower(1, a, target);
        // A second add for uid 1 is ignored: label a keeps following its target, and uid 1 is not
        // reported when tb goes.
        mgr.AddObjectFollower(1, b, tb);
        mgr.AddObjectFollower(2, b, tb);
        mgr.AddObjectFollower(3, c, tc);
        mgr.UpdateItemUIOffset(1, 0f, -20f);
        // Offsets for a uid that was never added are ignored.
        mgr.UpdateItemWorldOffset(9, 1f, 1f, 1f);
        EngineLoop.Frame();
        Near(PositionUtil.WorldPos2UIPosWithScale(target.position) + new Vector2(0f, -20f), a.anchoredPosition);
        Object.DestroyImmediate(tb.gameObject);
        Object.DestroyImmediate(c.gameObject);
        EngineLoop.Frame();
        // The bool is true when the target is gone and false when the label was destroyed; both
        // entries are removed, only uid 1 stays, and no miss is reported twice.
        Assert.Equal(new[] { "2:True", "3:False" }, misses);
        Assert.Equal(new uint[] { 1 }, mgr.infoMap.Keys);
        EngineLoop.Frame();
        Assert.Equal(2, misses.Count);
    }

    [Fact]
    public void UIScalingAndCulling()
    {
        EngineLoop.Reset();
        MainCamera();
        Screen.SetResolution(1920, 1080, false);
        // Screen (960,540), the centre of 1920x1080, maps to UI (640,360).
        Near(new Vector2(640f, 360f), PositionUtil.ScreenPos2UIPosWithScale(new Vector2(960f, 540f)));
        Near(new Vector2(640f, 360f), PositionUtil.WorldPos2UIPosWithScale(new Vector3(0f, 0f, 10f)));

        // At depth 10 the 60 degree view is about 10.26 units wide each side on a 16:9 screen.
        ObjectFollower2DManager mgr = ObjectFollower2DManager.Get(new GameObject("mgr"));
        RectTransform rt = Label("hp");
        Transform target = Target(0f);
        mgr.AddObjectFollower(7, rt, target);
        // Even with a UI offset of 5000 the label stays shown; visibility follows the target's
        // world point, as the moves below show.
        mgr.UpdateItemUIOffset(7, 5000f, 0f);
        EngineLoop.Frame();
        Assert.True(rt.gameObject.activeSelf);
        target.position = new Vector3(11f, 0f, 10f);
        EngineLoop.Frame();
        // At x 11 the target is off screen, so the label is hidden; at 9 it is shown again.
        Assert.False(rt.gameObject.activeSelf);
        target.position = new Vector3(9f, 0f, 10f);
        EngineLoop.Frame();
        Assert.True(rt.gameObject.activeSelf);
        // SetItemVisible(false) hides at once; after SetItemVisible(true) the next frame still
        // hides it, because the target at -11 is off screen.
        mgr.SetItemVisible(7, false);
        Assert.False(rt.gameObject.activeSelf);
        target.position = new Vector3(-11f, 0f, 10f);
        mgr.SetItemVisible(7, true);
        EngineLoop.Frame();
        Assert.False(rt.gameObject.activeSelf);
    }

    [Fact]
    public void DragAndDropCallbacksGetTheEvent()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("item");
        UIDragEventListener drag = UIDragEventListener.Get(go);
        // Get returns the listener already attached, for drag and for drop alike.
        Assert.Same(drag, UIDragEventListener.Get(go));
        UIDrogEventListener drop = UIDrogEventListener.Get(new GameObject("slot"));
        Assert.Same(drop, UIDrogEventListener.Get(drop.gameObject));
        List<string> log = new List<string>();
        drag._onBeginDrag = g => log.Add("begin " + g.name);
        drag._onDrag = (g, d) => log.Add("drag " + d);
        drag._onDragOut = g => log.Add("end");
        drop._onDrop = g => log.Add("drop " + g.name);
        PointerEventData data = new PointerEventData(null) { delta = new Vector2(3f, 4f) };
        ExecuteEvents.Execute(go, data, ExecuteEvents.beginDragHandler);
        ExecuteEvents.Execute(go, data, ExecuteEvents.dragHandler);
        ExecuteEvents.Execute(go, data, ExecuteEvents.endDragHandler);
        ExecuteEvents.Execute(drop.gameObject, data, ExecuteEvents.dropHandler);
        // The drag callback gets the pointer delta, printed as a Vector2 with one decimal.
        Assert.Equal(new[] { "begin item", "drag (3.0, 4.0)", "end", "drop slot" }, log);
        Assert.Same(data, drag._pointEventData);
        Assert.Same(data, drop._pointEventData);
    }

    [Fact]
    public void TweenJumpArcsToItsEndAndFinishesOnce()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("jumper");
        go.transform.position = new Vector3(1f, 2f, 3f);
        // From (1,2,3) the jump ends at (5,2,7) after 1 s; halfway, at 15 frames, it is at
        // (3,3,5), the straight-line midpoint raised by 1.
        TweenJump tj = TweenJump.Begin(go, 1f, 5f, 7f, 4f);
        int finished = 0;
        tj.SetOnFinished(() =>
        {
            finished++;
            // Tweener.current points at this tweener while its finish callback runs and is null
            // afterwards.
            Assert.Same(tj, Tweener.current);
        });
        EngineLoop.Frames(15);
        Near(new Vector3(3f, 3f, 5f), go.transform.position);
        EngineLoop.Frames(15);
        Near(new Vector3(5f, 2f, 7f), go.transform.position);
        EngineLoop.Frames(5);
        // Frames past the end run the callback no more, and the tweener disables itself.
        Assert.Equal(1, finished);
        Assert.False(tj.enabled);
        Assert.Null(Tweener.current);
    }

    [Fact]
    public void TweenJumpFollowsRetargetsAndUsesLocalOrWorldSpace()
    {
        EngineLoop.Reset();
        Transform parent = new GameObject("parent").transform;
        parent.position = new Vector3(100f, 0f, 0f);
        GameObject go = new GameObject("jumper");
        go.transform.SetParent(parent, false);
        Transform target = Target(0f);
        // Jumping to a transform works in the parent's space, since the jumper's parent sits at x
        // 100.
        TweenJump tj = TweenJump.Begin(go, 1f, target, 0f);
        EngineLoop.Frames(15);
        // Moving the target mid-flight redirects the tween at once: after 16 of 30 frames x is (8
        // - 100) x 16/30.
        target.position = new Vector3(8f, 5f, 10f);
        EngineLoop.Frame();
        Assert.Equal((8f - 100f) * 16f / 30f, go.transform.localPosition.x, 3); // toward the target's x in the parent's space
        // A fixed local end point; the remaining 14 frames finish on it.
        tj.ChangeTarget2Pos(-30f, 0f);
        EngineLoop.Frames(14);
        Near(new Vector3(-30f, 0f, 0f), go.transform.localPosition);

        go.transform.localPosition = Vector3.zero;
        // Set before Begin, the flag is still in effect: the jumper ends at world (8,0,10) despite
        // its parent at x 100, with y 0 though the target sits at y 5.
        tj._worldSpace = true;
        tj = TweenJump.Begin(go, 1f, 0f, 0f, 0f);
        tj.ChangeTarget2Transform(target);
        EngineLoop.Frames(31);
        Near(new Vector3(8f, 0f, 10f), go.transform.position);
    }

    /// <summary>
    /// A 1 s tween from x 0 to x 10, so a linear one reads 5 at 15 frames.
    /// </summary>
    static TweenJump Slide(Tweener.Style style, Tweener.Method method)
    {
        TweenJump tj = TweenJump.Begin(new GameObject("slider"), 1f, 10f, 0f, 0f);
        tj.style = style;
        tj.method = method;
        return tj;
    }

    [Fact]
    public void TweenStylesMethodsPauseStopAndDelay()
    {
        EngineLoop.Reset();
        TweenJump loop = Slide(Tweener.Style.Loop, Tweener.Method.Linear);
        TweenJump ping = Slide(Tweener.Style.PingPong, Tweener.Method.Linear);
        TweenJump easeIn = Slide(Tweener.Style.Once, Tweener.Method.EaseIn);
        TweenJump bounce = Slide(Tweener.Style.Once, Tweener.Method.BounceOut);
        TweenJump paused = Slide(Tweener.Style.Once, Tweener.Method.Linear);
        TweenJump stopped = Slide(Tweener.Style.Once, Tweener.Method.Linear);
        TweenJump delayed = Slide(Tweener.Style.Once, Tweener.Method.Linear);
        delayed.delay = 0.5f;
        int finished = 0;
        stopped.AddOnFinished(() => finished++);
        EngineLoop.Frames(15);
        // EaseIn at half time gives 10 x (1 - sin(pi/4)), about 2.93.
        Assert.Equal(10f * (1f - Mathf.Sin(Mathf.PI / 4f)), easeIn.value.x, 2);
        // With a 0.5 s delay nothing moves in the first 15 frames.
        Assert.Equal(0f, delayed.value.x);
        paused.Pause();
        stopped.Stop();
        // After 45 frames (1.5 s) Loop has wrapped to halfway, PingPong is halfway on its way
        // back, and BounceOut is done at 10. The paused and stopped tweens hold their 0.5 s
        // values, and Stop has run no finish callback.
        EngineLoop.Frames(30);
        Assert.Equal(5f, loop.value.x, 2);
        Assert.Equal(5f, ping.value.x, 2);
        Assert.Equal(AnimationOrTween.Direction.Reverse, ping.direction);
        Assert.True(loop.enabled && ping.enabled);
        Assert.Equal(10f, bounce.value.x, 3);
        Assert.Equal(5f, paused.value.x, 2);
        Assert.Equal(5f, stopped.value.x, 2);
        Assert.Equal(0, finished);
        // Play(true) resumes from 5, and 16 frames bring it to 10 and disable it; PlayReverse then
        // takes it back to 0 over 31 frames.
        paused.Play(true);
        EngineLoop.Frames(16);
        Assert.Equal(10f, paused.value.x, 3);
        Assert.False(paused.enabled);
        paused.PlayReverse();
        EngineLoop.Frames(31);
        Assert.Equal(0f, paused.value.x, 3);
    }

    [Fact]
    public void TweenTimeScaleAndResetToBeginning()
    {
        EngineLoop.Reset();
        TweenJump real = Slide(Tweener.Style.Once, Tweener.Method.Linear);
        TweenJump scaled = Slide(Tweener.Style.Once, Tweener.Method.Linear);
        // The other tween still moves with timeScale 0, so ignoring time scale is its default.
        scaled.ignoreTimeScale = false;
        Time.timeScale = 0f;
        EngineLoop.Frames(15);
        Assert.Equal(5f, real.value.x, 2);
        Assert.Equal(0f, scaled.value.x);
        // ResetToBeginning puts both the value and tweenFactor back to 0.
        real.ResetToBeginning();
        Assert.Equal(0f, real.value.x);
        Assert.Equal(0f, real.tweenFactor);
    }
}
