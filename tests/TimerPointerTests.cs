/*
 * Tests TimerManager and UIEventListener against an engine loop whose frames last 1/30 s, as the
 * expected times show. Tick advances the engine and then runs TimerManager.Instance.Update, since
 * nothing else drives the timers in these tests. Pointer events either come from
 * CustomGraphicRaycaster hits bubbled with ExecuteEvents.ExecuteHierarchy, or go straight to the
 * listener with Send. Each test starts with EngineLoop.Reset so time and objects from earlier
 * tests are gone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TimerPointerTests
{
    // One frame as the game runs it: the engine's frame, then the timers (Main drives them in the game).
    static void Tick(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.Frame();
            TimerManager.Instance.Update();
        }
    }

    static void Send<T>(GameObject go, ExecuteEvents.EventFunction<T> handler) where T : IEventSystemHandler
    {
        // A bare PointerEventData with no event system is all the listener's handlers get here.
        ExecuteEvents.Execute(go, new PointerEventData(null), handler);
    }

    [Fact]
    public void TimersFireRepeatAndReportLeftTime()
    {
        EngineLoop.Reset();
        List<int> fired = new List<int>();
        // Repeats every 0.1 s three times; the second timer fires once after 0.5 s.
        int every = TimerManager.Regist(0.1f, fired.Add, 3);
        int once = TimerManager.Regist(0.5f, fired.Add, false, 0);
        Assert.True(TimerManager.HasTimer(every));
        Tick(2);
        // After two frames 2/30 s has passed, so about 0.1 - 0.0667 = 0.0333 s is left.
        Assert.Equal(0.1f - 2f / 30f, TimerManager.GetLeftTime(every), 4);
        // At 15 frames (0.5 s) the repeating timer has fired three times and is gone, and
        // GetLeftTime then gives 0; the 0.5 s timer fires only on the next frame.
        Tick(13);
        Assert.Equal(new[] { every, every, every }, fired.ToArray());
        Assert.False(TimerManager.HasTimer(every));
        Assert.Equal(0f, TimerManager.GetLeftTime(every));
        Tick(1);
        Assert.Equal(new[] { every, every, every, once }, fired.ToArray());
        Assert.False(TimerManager.HasTimer(once));

        // Three frames between start and stop measure 0.1 s; after ClearCalcTime, StopCalcTime
        // returns -1.
        TimerManager.StartCalcTime(TimerManager.CalcTimeType.FightAnalysic);
        Tick(3);
        Assert.Equal(0.1f, TimerManager.StopCalcTime(TimerManager.CalcTimeType.FightAnalysic), 4);
        TimerManager.ClearCalcTime(TimerManager.CalcTimeType.FightAnalysic);
        Assert.Equal(-1f, TimerManager.StopCalcTime(TimerManager.CalcTimeType.FightAnalysic));
        // UnscaleDeltaTime is the time between the last two UpdateTime calls: two frames, 2/30 s.
        TimerManager.UpdateTime();
        Tick(2);
        TimerManager.UpdateTime();
        Assert.Equal(2f / 30f, TimerManager.UnscaleDeltaTime, 4);
    }

    [Fact]
    public void TimersUnscaledTimeAndRemovalInsideCallbacks()
    {
        EngineLoop.Reset();
        Time.timeScale = 0f;
        List<string> log = new List<string>();
        int scaled = TimerManager.Regist(0.1f, id => log.Add("scaled"), 1);
        // With timeScale 0 only this timer, registered with true, advances, on unscaled time.
        int unscaled = TimerManager.Regist(0.1f, id => log.Add("unscaled"), true, 1);
        Tick(4);
        Assert.Equal(new[] { "unscaled" }, log);
        TimerManager.UnRegist(scaled);
        // Unregistering an id that was never issued is ignored.
        TimerManager.UnRegist(12345);

        Time.timeScale = 1f;
        log.Clear();
        int self = 0, other = 0;
        // On its first firing the timer removes itself and the other timer and adds a new one, so
        // its count of 5 never comes into play.
        self = TimerManager.Regist(0.05f, id =>
        {
            log.Add("self");
            TimerManager.UnRegist(id);
            TimerManager.UnRegist(other);
            TimerManager.Regist(0.05f, n => log.Add("added"));
        }, 5);
        other = TimerManager.Regist(1f, id => log.Add("other"));
        // Due at 0.05 s it fires on frame 2, and the 1 s timer never runs.
        Tick(2);
        Assert.Equal(new[] { "self" }, log);
        Assert.False(TimerManager.HasTimer(self) || TimerManager.HasTimer(other));
        // The timer added inside the callback fires later, and only once over 40 frames.
        Tick(40);
        Assert.Equal(new[] { "self", "added" }, log);

        log.Clear();
        int first = 0, second = 0; // due in the same frame, each unregisters the other
        first = TimerManager.Regist(0.05f, id => { log.Add("first"); TimerManager.UnRegist(second); });
        second = TimerManager.Regist(0.05f, id => { log.Add("second"); TimerManager.UnRegist(first); });
        // Both are due on the same frame; whichever runs first removes the other before its turn,
        // so exactly one entry is logged.
        Tick(4);
        Assert.Single(log);
    }

    [Fact]
    public void PointerEventsReachTheListenerThroughTheRaycaster()
    {
        EngineLoop.Reset();
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CustomGraphicRaycaster));
        GameObject button = new GameObject("button", typeof(RectTransform));
        button.transform.SetParent(canvas.transform, false);
        ((RectTransform)button.transform).anchoredPosition = new Vector2(200f, 100f);
        GameObject label = new GameObject("label", typeof(RectTransform), typeof(Text));
        label.transform.SetParent(button.transform, false);
        ((RectTransform)label.transform).sizeDelta = new Vector2(40f, 20f);
        // Turned off here; UIEventListener.Get on the button turns it back on for its Text child,
        // as the next assertions show.
        label.GetComponent<Text>().raycastTarget = false;
        UIEventListener listener = UIEventListener.Get(button);
        // Get returns the listener already attached rather than adding a second one.
        Assert.Same(listener, UIEventListener.Get(button));
        Assert.True(label.GetComponent<Text>().raycastTarget);

        CustomGraphicRaycaster raycaster = canvas.GetComponent<CustomGraphicRaycaster>();
        Camera uiCamera = new GameObject("UICamera", typeof(Camera)).GetComponent<Camera>();
        // eventCamera returns the static _camera, and null once it is cleared.
        CustomGraphicRaycaster._camera = uiCamera;
        Assert.Same(uiCamera, raycaster.eventCamera);
        CustomGraphicRaycaster._camera = null;
        Assert.Null(raycaster.eventCamera);

        List<string> log = new List<string>();
        listener._onClick = g => log.Add("click " + g.name);
        listener._onDown = g => log.Add("down");
        listener._onUp = g => log.Add("up");
        listener._onEnter = g => log.Add("enter");
        listener._onExit = g => log.Add("exit");
        // The 40x20 label sits on the button at (200,100), covering x 180 to 220 and y 90 to 110,
        // so (215,105) hits the label.
        PointerEventData data = new PointerEventData(null) { position = new Vector2(215f, 105f) };
        List<RaycastResult> hits = new List<RaycastResult>();
        raycaster.Raycast(data, hits);
        Assert.Single(hits);
        Assert.Same(label, hits[0].gameObject);
        data.pointerCurrentRaycast = hits[0];
        // Bubbling from the label reaches the button's listener, which passes the button object,
        // hence "click button".
        ExecuteEvents.ExecuteHierarchy(hits[0].gameObject, data, ExecuteEvents.pointerEnterHandler);
        ExecuteEvents.ExecuteHierarchy(hits[0].gameObject, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.ExecuteHierarchy(hits[0].gameObject, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.ExecuteHierarchy(hits[0].gameObject, data, ExecuteEvents.pointerClickHandler);
        ExecuteEvents.ExecuteHierarchy(hits[0].gameObject, data, ExecuteEvents.pointerExitHandler);
        Assert.Equal(new[] { "enter", "down", "up", "click button", "exit" }, log);
        // The listener keeps the event data it last received.
        Assert.Same(data, listener._pointEventData);
    }

    [Fact]
    public void DoubleClickWithinTheWindowOtherwiseTwoClicks()
    {
        EngineLoop.Reset();
        UIEventListener listener = UIEventListener.Get(new GameObject("button"));
        List<string> log = new List<string>();
        listener._onClick = g => log.Add("click");
        listener._onDoubleClick = g => log.Add("double");
        // The second click comes 3 frames (0.1 s) after the first and is reported only as a double
        // click.
        Tick(1);
        Send(listener.gameObject, ExecuteEvents.pointerClickHandler);
        Assert.Equal(new[] { "click" }, log);
        Tick(3);
        Send(listener.gameObject, ExecuteEvents.pointerClickHandler);
        Assert.Equal(new[] { "click", "double" }, log);
        // The click right after a double click starts a new pair, and the next one 8 frames later
        // is too late to pair with it.
        Send(listener.gameObject, ExecuteEvents.pointerClickHandler);
        Tick(8);
        Send(listener.gameObject, ExecuteEvents.pointerClickHandler);
        Assert.Equal(new[] { "click", "double", "click", "click" }, log);

        UIEventListener other = UIEventListener.Get(new GameObject("other"));
        other._onClick = g => log.Add("other");
        other._onDoubleClick = g => log.Add("other double");
        log.Clear();
        Tick(8);
        // Clicks on two different objects do not pair into a double click.
        Send(listener.gameObject, ExecuteEvents.pointerClickHandler);
        Send(other.gameObject, ExecuteEvents.pointerClickHandler);
        Assert.Equal(new[] { "click", "other" }, log);
    }

    [Fact]
    public void LongPressAfterDelayThenOncePerInterval()
    {
        EngineLoop.Reset();
        UIEventListener listener = UIEventListener.Get(new GameObject("button"));
        List<float> presses = new List<float>();
        int repeats = 0;
        listener._onLongPress = g => presses.Add(Time.time);
        listener._onDownRepeat = g => repeats++;
        Tick(60);
        Send(listener.gameObject, ExecuteEvents.pointerDownHandler);
        // No long press after 14 frames (0.467 s) but one by 16 frames (0.533 s), so the delay
        // falls between the two.
        Tick(14);
        Assert.Empty(presses);
        Tick(2);
        Assert.Single(presses);
        // During 45 more frames (1.5 s) one more long press fires, more than 1 s after the first.
        Tick(45);
        Assert.Equal(2, presses.Count);
        Assert.True(presses[1] - presses[0] > 1f);
        // The repeat callback fired once for each of the 61 held frames (14 + 2 + 45).
        Assert.Equal(61, repeats);

        // Exit ends the hold: no more presses or repeats follow.
        Send(listener.gameObject, ExecuteEvents.pointerExitHandler);
        Tick(60);
        Assert.Equal(2, presses.Count);
        Assert.Equal(61, repeats);
        Send(listener.gameObject, ExecuteEvents.pointerDownHandler);
        Tick(10);
        // Releasing after 10 frames, before the delay, gives no long press.
        Send(listener.gameObject, ExecuteEvents.pointerUpHandler);
        Tick(30);
        Assert.Equal(2, presses.Count);
    }
}
