/*
 * Creates a LuaState, registers the game's C# classes with LuaBinder.Bind, runs Lua chunks that
 * get and configure components through those bindings, then drives the C# side (pointer events,
 * frames, destroyed objects) and checks what Lua recorded in its global log table. NewState resets
 * EngineLoop first, so objects from earlier tests are gone before Lua sees any. Each test disposes
 * its own state at the end. The checks cover callbacks reaching Lua, argument and member errors
 * raised as Lua errors, inherited members, and destroyed objects as Lua sees them.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LuaBindingsTests
{
    /// <summary>
    /// internal so test classes elsewhere in the assembly can make a bound state the same way.
    /// </summary>
    internal static LuaState NewState()
    {
        EngineLoop.Reset();
        LuaState L = new LuaState();
        LuaBinder.Bind(L);
        return L;
    }

    static string[] Log(LuaState L)
    {
        // Reads the global log table as an array; each entry is cast to string, so a non-string
        // entry would throw InvalidCastException.
        return System.Array.ConvertAll(L.DoString<LuaTable>("return log").ToArray(), o => (string)o);
    }

    [Fact]
    public void LuaScriptUsesTheBoundClasses()
    {
        LuaState L = NewState();
        GameObject go = new GameObject("btn");
        GameObject target = new GameObject("target");
        RectTransform rt = (RectTransform)new GameObject("ui", typeof(RectTransform)).transform;
        GameObject body = new GameObject("body");
        GameObject mesh = new GameObject("mesh", typeof(MeshRenderer));
        mesh.transform.SetParent(body.transform);
        Camera cam = new GameObject("cam", typeof(Camera)).GetComponent<Camera>();
        CustomGraphicRaycaster raycaster = new GameObject("canvas", typeof(CustomGraphicRaycaster)).GetComponent<CustomGraphicRaycaster>();
        new GameObject("img", typeof(RectTransform), typeof(UnityEngine.UI.Image)).transform.SetParent(raycaster.transform);
        List<RaycastResult> hits = new List<RaycastResult>();
        L.DoString(@"
            log = {}
            local function add(s) log[#log + 1] = s end
            function Setup(go, target, rt, body, cam, raycaster, ev, hits)
                local l = UIEventListener.Get(go)
                assert(l == UIEventListener.Get(go) and tostring(l) == 'btn (UIEventListener)')
                l._onClick = function(g) add('click ' .. tostring(g)) end
                l._interval = 0.25
                l._param = { k = 'v' }
                assert(l._interval == 0.25 and l._param.k == 'v' and l._onDown == nil)
                UIDragEventListener.Get(go)._onDrag = function(g, delta) add('drag ' .. delta.x) end
                UIDrogEventListener.Get(go)._onDrop = function(g) add('drop') end
                local tj = TweenJump.Begin(go, 1, 3, 4, 2)
                assert(tj._to.x == 3 and tj._to.z == 4 and tj.duration == 1)
                tj:SetOnFinished(function() add('landed') end)
                TweenJump.Begin(body, 1, 1, 1, 1):SetOnFinished(nil)
                local m = ObjectFollower2DManager.Get(go)
                m:AddObjectFollower(7, rt, target)
                m.targetMissCallback = function(uid, isTarget) add('miss ' .. uid .. ' ' .. tostring(isTarget)) end
                local r = ObjectRenderModifier.Get(body)
                r:SetMatsColor(1, 1, 0, 0)
                r:SetMatsColor(1, 1, 0, 0, 0.5)
                local p = ParticleData.New()
                p.startSize = 2
                assert(p.startSize == 2 and p.particle == nil)
                VisibleChecker.Get(body, 1)._onVisibleCallback = function(v) add('visible ' .. tostring(v)) end
                CustomGraphicRaycaster._camera = cam
                assert(CustomGraphicRaycaster._camera == cam)
                raycaster:Raycast(ev, hits)
            end");
        // hits is a List, a reference type, so the raycast made from Lua fills the same list the
        // test asserts on afterwards.
        L.GetFunction("Setup").Call(go, target.transform, rt, body, cam, raycaster, new PointerEventData(null) { position = new Vector2(10, 10) }, hits);
        go.GetComponent<UIEventListener>().OnPointerClick(new PointerEventData(null));
        go.GetComponent<UIDragEventListener>().OnDrag(new PointerEventData(null) { delta = new Vector2(2, 0) });
        go.GetComponent<UIDrogEventListener>().OnDrop(new PointerEventData(null));
        // The mesh under body becoming visible is what makes the VisibleChecker add 'visible
        // true'.
        mesh.GetComponent<Renderer>().isVisible = true;
        // Frames let both jumps finish: only the first logs 'landed', since the body's jump had
        // its finished handler set to nil.
        EngineLoop.Frames(40);
        // Destroying the follower's target makes the manager call targetMissCallback with uid 7
        // and true, which is the last log entry.
        Object.Destroy(target);
        EngineLoop.Frames(2);
        Assert.Equal(new[] { "click btn (UnityEngine.GameObject)", "drag 2", "drop", "visible true", "landed", "miss 7 true" }, Log(L));
        Assert.Null(Tweener.current);
        Assert.Same(cam, CustomGraphicRaycaster._camera);
        // _camera is static, so it is cleared here and not left set for later tests.
        CustomGraphicRaycaster._camera = null;
        Assert.Equal("img", hits[0].gameObject.name);
        L.Dispose();
    }

    [Fact]
    public void WrongArgumentsRaiseLuaErrorsThatPcallCatches()
    {
        LuaState L = NewState();
        GameObject go = new GameObject("btn");
        // Each bad call runs under pcall; the gsub pattern drops the shortest "chunk:line: "
        // prefix, leaving only the message text.
        L.DoString<LuaFunction>(@"return function(go)
            log = {}
            for _, f in ipairs({
                function() TweenJump.Begin(go, 1) end,
                function() UIEventListener.Get(go, 2) end,
                function() UIEventListener.Get(1) end,
                function() UIEventListener.Get(go)._interval = 'x' end,
                function() UIEventListener.Get(go).nothing = 1 end,
            }) do
                local ok, err = pcall(f)
                log[#log + 1] = ok and 'ok' or err:gsub('^.-:%d+: ', '')
            end
            UIEventListener.Get(go)._interval = 2
            log[#log + 1] = tostring(UIEventListener.Get(go)._interval)
            UIEventListener.Get(go)._interval = 0.25
            log[#log + 1] = tostring(UIEventListener.Get(go)._interval)
        end").Call(go);
        // The last two entries show that a number assigned to _interval reads back unchanged after
        // the failed string assignment.
        Assert.Equal(new[]
        {
            "invalid arguments to method: TweenJump.Begin",
            "no overload for method takes '2' arguments",
            "bad argument #1 (UnityEngine.GameObject expected, got number)",
            "bad argument #2 (number expected, got string)",
            "field or property nothing does not exist",
            "2",
            "0.25",
        }, Log(L));
        L.Dispose();
    }

    [Fact]
    public void BaseClassesAndDestroyedObjects()
    {
        LuaState L = NewState();
        GameObject go = new GameObject("a");
        GameObject other = new GameObject("b");
        GameObject jumper = new GameObject("jumper");
        GameObject target = new GameObject("target");
        // The returned closure keeps tj, a and b, so their state can be read after the C# objects
        // are destroyed.
        LuaFunction check = L.DoString<LuaFunction>(@"return function(go, other, jumper, target)
            local tj = TweenJump.Begin(jumper, 2, target, 1)
            -- Tweener's members through TweenJump (MonoBehaviour, not registered, is skipped)
            tj.delay = 0.5
            tj:PlayReverse()
            assert(tj.delay == 0.5 and tj.duration == 2 and TweenJump.Begin ~= nil and TweenJump.PlayForward ~= nil)
            assert(tj._target ~= nil and tj.nothing == nil)
            local a, b = UIEventListener.Get(go), UIEventListener.Get(other)
            assert(a ~= b)
            return function() return tj._target == nil, a == b, tostring(a) end
        end").Call(go, other, jumper, target.transform)[0] as LuaFunction;
        Object.DestroyImmediate(target);
        Object.DestroyImmediate(go);
        Object.DestroyImmediate(other);
        // After DestroyImmediate, Lua sees the jump's _target as nil, sees the two destroyed
        // listeners as equal, and prints one as "null".
        Assert.Equal(new object[] { true, true, "null" }, check.Call());
        L.Dispose();
    }
}
