/*
 * Each test resets the engine loop, builds child objects with Child and Rend, and checks component
 * state after engine frames. Near, shared with UITests, reports both vectors when they differ by
 * the tolerance or more.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// World follower, render modifier, UI layer sorting, visibility, effects, image effects and small helpers.
public class WorldTests
{
    internal static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
    {
        Assert.True((expected - actual).magnitude < tolerance, string.Format("expected ({0}, {1}, {2}), got ({3}, {4}, {5})",
            expected.x, expected.y, expected.z, actual.x, actual.y, actual.z));
    }

    static T Child<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    static T Rend<T>(GameObject parent, string name, bool active = true) where T : Renderer
    {
        T r = Child<T>(parent, name, active);
        // White gives alpha 1, the baseline the alpha checks compare against.
        r.sharedMaterial = new Material(new Shader("Std")) { color = Color.white };
        return r;
    }

    [Fact]
    public void FollowerTracksItsTargetAndReportsAMissOnce()
    {
        EngineLoop.Reset();
        GameObject target = new GameObject("target"), go = new GameObject("follower");
        target.transform.position = new Vector3(1, 2, 3);
        // A single offset lifts the follower: (1,2,3) plus 5 on y gives (1,7,3).
        ObjectFollower of = ObjectFollower.Begin(go, target.transform, 5f);
        EngineLoop.Frame();
        Near(new Vector3(1, 7, 3), go.transform.position);
        // Begin on an object that already follows returns its follower; two offsets act on x and
        // z, giving (2,2,5).
        Assert.Same(of, ObjectFollower.Begin(go, target.transform, 1, 2));
        EngineLoop.Frame();
        Near(new Vector3(2, 2, 5), go.transform.position);
        // Three offsets act on x, y and z, giving (2,3,4).
        ObjectFollower.Begin(go, target.transform, 1, 1, 1);
        EngineLoop.Frame();
        Near(new Vector3(2, 3, 4), go.transform.position);
        ObjectFollower.Begin(go, target.transform);
        of.SetOffset(2);
        EngineLoop.Frame();
        Near(new Vector3(1, 4, 3), go.transform.position);
        of.SetOffset(1, 1);
        // The rotation follows the target's yaw plus the 10 degrees given: 30 + 10 = 40.
        of.SetFollowRotation(true, 0, 10, 0);
        target.transform.rotation = Quaternion.Euler(0, 30, 0);
        EngineLoop.Frame();
        Near(new Vector3(2, 2, 4), go.transform.position);
        Assert.True(Quaternion.Euler(0, 40, 0) == go.transform.rotation);
        of.SetOffset(0, 0, 0);
        // Stop leaves the follower in place and clears both following flags.
        of.Stop();
        EngineLoop.Frame();
        Near(new Vector3(2, 2, 4), go.transform.position);
        Assert.False(of._isFollowing || of._followRotation);

        int misses = 0;
        ObjectFollower.Begin(go, target.transform).SetTargetMissingCallback(() => misses++);
        // Object.Destroy takes effect at frame end, so the first frame still moves to (1,2,3);
        // over the four frames the miss callback fires once and following stops.
        Object.Destroy(target);
        EngineLoop.Frames(4);
        Assert.Equal(1, misses);
        Assert.False(of._isFollowing);
        Near(new Vector3(1, 2, 3), go.transform.position);
    }

    [Fact]
    public void RenderModifierAppliesAlphaLayerAndMaterialValues()
    {
        EngineLoop.Reset();
        GameObject root = new GameObject("root");
        MeshRenderer a = Rend<MeshRenderer>(root, "a");
        SkinnedMeshRenderer b = Rend<SkinnedMeshRenderer>(root, "b", false);
        Material shared = a.sharedMaterial;
        ObjectRenderModifier orm = ObjectRenderModifier.Get(root);
        orm.SetAlpha(0.5f);
        orm.SetLayer(5);
        Assert.Equal(0.5f, a.material.color.a);
        Assert.Equal(0.5f, b.material.color.a); // inactive ones too
        Assert.Equal(1f, shared.color.a); // instanced, the shared one untouched
        Assert.Equal(5, b.gameObject.layer);
        Assert.Equal(0, root.layer);

        int id = Shader.PropertyToID("_Tint");
        orm.SetMatsFloat(id, 2.5f);
        Assert.Equal(2.5f, b.material.GetFloat(id));
        orm.SetMatsInt(id, 3);
        Assert.Equal(3, a.material.GetInt(id));
        orm.SetMatsColor(id, 0, 1, 0, 0.3f);
        orm.SetMatsColor(id, 1, 0, 0); // keeps alpha
        Assert.True(new Color(1, 0, 0, 0.3f) == a.material.GetColor(id));

        GameObject extra = new GameObject("extra");
        MeshRenderer e = Rend<MeshRenderer>(extra, "e");
        // Added renderers take the current alpha and layer with no error; adding the same object
        // again logs one error.
        Assert.Empty(LuaHelperTests.Logs(LogType.Error, () => orm.AddRenderers(extra)));
        Assert.Equal(0.5f, e.material.color.a);
        Assert.Equal(5, e.gameObject.layer);
        Assert.Contains("重复添加renderer", Assert.Single(LuaHelperTests.Logs(LogType.Error, () => orm.AddRenderers(extra))));

        // Removing restores alpha 1 and layer 0 and drops the renderer from later SetAlpha calls.
        orm.RemoveRenderers(extra);
        Assert.Equal(1f, e.material.color.a);
        Assert.Equal(0, e.gameObject.layer);
        orm.SetAlpha(0.2f);
        Assert.Equal(1f, e.material.color.a);

        // Dispose puts alpha and layers back to their start values.
        orm.Dispose();
        Assert.Equal(1f, a.material.color.a);
        Assert.Equal(0, b.gameObject.layer);
        Assert.Same(orm, ObjectRenderModifier.Get(root)); // re-collects, reapplies nothing
        Assert.Equal(1f, a.material.color.a);
    }

    [Fact]
    public void LayerSorterOrdersOpenWindowsBySiblingIndex()
    {
        EngineLoop.Reset();
        GameObject root = new GameObject("UIRoot");
        Canvas ca = Child<Canvas>(root, "A"), cb = Child<Canvas>(root, "B"), cc = Child<Canvas>(root, "C");
        UILayerSorter sorter = root.AddComponent<UILayerSorter>();
        sorter.baseSortOrder = 100;
        // Order is the base plus 10 per sibling index, so C at index 2 gets 120, and opening turns
        // on overrideSorting; an unknown name gives -1.
        Assert.Equal(120, sorter.Open("C"));
        Assert.True(cc.overrideSorting);
        Assert.Equal(100, sorter.Open("A"));
        Assert.Equal(-1, sorter.Open("X"));

        ca.transform.SetAsLastSibling(); // B C A
        // Opening B re-sorts every open window by its current index: B 100, C 110, A 120.
        Assert.Equal(100, sorter.Open("B"));
        Assert.Equal(110, cc.sortingOrder);
        Assert.Equal(120, ca.sortingOrder);

        sorter.Hide("C");
        sorter.Dispose("A");
        cb.transform.SetAsLastSibling(); // C A B
        Assert.Equal(120, sorter.Open("B"));
        Assert.Equal(110, cc.sortingOrder); // hidden: order kept
        Assert.Equal(120, ca.sortingOrder); // forgotten: not re-sorted
        // Reopening the hidden C sorts it again, at index 0.
        Assert.Equal(100, sorter.Open("C"));
    }

    [Fact]
    public void VisibleCheckerReportsRenderersBecomingVisible()
    {
        EngineLoop.Reset();
        GameObject unit = new GameObject("unit");
        MeshRenderer body = Rend<MeshRenderer>(unit, "body");
        VisibleChecker vc = VisibleChecker.Get(unit, 0);
        // Given 0, Get puts the checker on the renderer's own object instead of the unit.
        Assert.Same(body.gameObject, vc.gameObject);
        Assert.Same(vc, VisibleChecker.Get(unit, 0));
        List<bool> seen = new List<bool>();
        body.isVisible = true; // no callback yet: state untouched
        Assert.False(vc._isVisible);
        vc._onVisibleCallback = seen.Add;
        // With a callback set, each change of isVisible is reported.
        body.isVisible = false;
        body.isVisible = true;
        Assert.Equal(new[] { false, true }, seen);
        // Null when the object has no renderer.
        Assert.Null(VisibleChecker.Get(new GameObject("empty"), 0));

        GameObject group = new GameObject("group");
        MeshRenderer r1 = Rend<MeshRenderer>(group, "r1"), r2 = Rend<MeshRenderer>(group, "r2");
        Rend<MeshRenderer>(group, "off", false);
        // Given 1, the checker gathers the group's active renderers and reports visible while any
        // one of them is seen.
        VisibleChecker g = VisibleChecker.Get(group, 1);
        Assert.Equal(2, g._renderers.Length); // inactive renderers left out
        Assert.False(g._isVisible);
        List<bool> groupSeen = new List<bool>();
        g._onVisibleCallback = groupSeen.Add;
        r1.isVisible = true;
        r2.isVisible = true;
        r1.isVisible = false; // r2 still seen
        r2.isVisible = false;
        // Visibility stays true until the last renderer is hidden, and only changes are reported.
        Assert.Equal(new[] { true, false }, groupSeen);
        // A second Get returns the same checker and updates its level.
        Assert.Same(g, VisibleChecker.Get(group, 2));
        Assert.Equal(2, g._level);
        GameObject seenGroup = new GameObject("seen");
        Rend<MeshRenderer>(seenGroup, "x").isVisible = true;
        // A checker made while a renderer is already visible starts out visible.
        Assert.True(VisibleChecker.Get(seenGroup, 1)._isVisible);

        GameObject own = new GameObject("own", typeof(MeshRenderer)); // the group's object has a renderer too
        MeshRenderer inner = Rend<MeshRenderer>(own, "inner");
        VisibleChecker og = VisibleChecker.Get(own, 1);
        List<bool> ownSeen = new List<bool>();
        og._onVisibleCallback = ownSeen.Add;
        own.GetComponent<MeshRenderer>().isVisible = true;
        inner.isVisible = true;
        own.GetComponent<MeshRenderer>().isVisible = false; // inner still seen
        // The object's own renderer is part of the group, so hiding it while inner is seen reports
        // nothing.
        Assert.Equal(new[] { true }, ownSeen);
    }

    [Fact]
    public void EffectScalesSpeedsLinesResetsAndDisposes()
    {
        EngineLoop.Reset();
        GameObject fx = new GameObject("fx");
        ParticleSystem p1 = fx.AddComponent<ParticleSystem>();
        p1.startSize = 2;
        ParticleSystem p2 = Child<ParticleSystem>(fx, "sparks", false);
        p2.startSize = 0.5f;
        Animator anim = Child<Animator>(fx, "anim");
        LineRenderer line = Child<LineRenderer>(fx, "line");
        TrailRenderer trail = Child<TrailRenderer>(fx, "trail");
        EffectBaseDataComponent ed = EffectBaseDataComponent.Get(fx);
        Assert.Same(ed, EffectBaseDataComponent.Get(fx));
        // The trail is cleared once when the component is first got.
        Assert.Equal(1, trail.clearCount);
        fx.SetActive(false);
        fx.SetActive(true);
        Assert.Equal(2, trail.clearCount); // OnEnable clears the trail

        // Scale multiplies the captured sizes: 2 x 3 = 6 and 0.5 x 3 = 1.5, the inactive child
        // included.
        ed.SetScale(3);
        ed.SetScale(3); // from the captured size: no compounding
        Assert.Equal(6f, p1.startSize);
        Assert.Equal(1.5f, p2.startSize);
        // Reset restores the captured sizes.
        ed.Reset();
        Assert.Equal(2f, p1.startSize);
        Assert.Equal(0.5f, p2.startSize);
        // Speed reaches particle systems, inactive ones too, and animators.
        ed.SetSpd(2);
        Assert.Equal(2f, p2.playbackSpeed);
        Assert.Equal(2f, anim.speed);
        // The end point goes to index 1 and the end width is set.
        ed.SetLine(Vector3.zero, new Vector3(0, 0, 5), 1, 0.5f);
        Near(new Vector3(0, 0, 5), line.GetPosition(1));
        Assert.Equal(0.5f, line.endWidth);

        ed.Dispose();
        Assert.True(fx); // Destroy waits for the frame's end
        // After Dispose the later calls leave the particle values as they were: size 2 and speed
        // 2.
        ed.SetScale(9);
        EngineLoop.Frame();
        Assert.False(fx);
        ed.SetSpd(5);
        ed.Reset();
        ed.SetLine(Vector3.one, Vector3.one, 1, 1);
        Assert.Equal(2f, p1.startSize);
        Assert.Equal(2f, p1.playbackSpeed);
    }

    class Fx : ImageEffectBase
    {
        /// <summary>
        /// Exposes the protected material for the checks.
        /// </summary>
        public Material Mat { get { return material; } }
    }

    [Fact]
    public void ImageEffectNeedsSupportAndOwnsItsMaterial()
    {
        EngineLoop.Reset();
        GameObject cam = new GameObject("cam", typeof(Camera));
        Fx fx = cam.AddComponent<Fx>();
        fx.shader = new Shader("Hidden/Blur");
        EngineLoop.Frame();
        // With a supported shader the effect stays enabled after its first frame.
        Assert.True(fx.enabled);
        Material m = fx.Mat;
        // The material is made once and reused, carries the effect's shader, and is hidden and not
        // saved.
        Assert.Same(m, fx.Mat);
        Assert.Same(fx.shader, m.shader);
        Assert.Equal(HideFlags.HideAndDontSave, m.hideFlags);
        fx.enabled = false;
        // Disabling destroys the material, and enabling again makes a new one.
        Assert.False(m);
        fx.enabled = true;
        Assert.NotSame(m, fx.Mat);

        Fx noShader = cam.AddComponent<Fx>();
        Fx unsupported = cam.AddComponent<Fx>();
        unsupported.shader = new Shader("Hidden/Heavy") { isSupported = false };
        EngineLoop.Frame();
        // An effect with no shader or with an unsupported shader disables itself.
        Assert.False(noShader.enabled || unsupported.enabled);
        try
        {
            // With image effects unsupported even a working shader leaves the effect disabled;
            // finally restores the static flag for later tests.
            SystemInfo.supportsImageEffects = false;
            Fx off = cam.AddComponent<Fx>();
            off.shader = fx.shader;
            EngineLoop.Frame();
            Assert.False(off.enabled);
        }
        finally
        {
            SystemInfo.supportsImageEffects = true;
        }
    }

    class Counter : Singleton<Counter>
    {
        public int inits;
        /// <summary>
        /// Counts Init calls.
        /// </summary>
        protected override void Init() { inits++; }
    }

    [Fact]
    public void HrefParamSplitsAndSingletonIsInitOnce()
    {
        HrefLinkData link = new HrefLinkData();
        link.param = "item$1001$2";
        // param splits on '$' into parameters.
        Assert.Equal(new[] { "item", "1001", "2" }, link.parameters);

        Assert.Same(Counter.Instance, Counter.Instance);
        // Instance is made once, so Init runs once.
        Assert.Equal(1, Counter.Instance.inits);
    }
}
