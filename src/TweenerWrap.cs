/// <summary>
/// Exposes the Tweener component to Lua scripts. Register declares the class and binds each
/// Lua-visible name to one of the static callbacks below. Each callback reads its arguments from
/// the Lua stack at L, calls the matching Tweener member, pushes any result and returns how many
/// values it pushed. Instance methods and properties take the Tweener at stack index 1 and any
/// value from index 2; only the static current setter ignores index 1. Every callback wraps its
/// body in try/catch and hands failures to toluaL_exception, returning whatever that call gives
/// back.
/// </summary>
public class TweenerWrap
{
	/// <summary>
	/// Binds every Lua-visible method, metamethod and property to a callback in this class. Names
	/// registered here are the exact spellings Lua code must use, so renaming one breaks existing
	/// scripts.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the Tweener class table with MonoBehaviour as its base type; every RegFunction and
		// RegVar below lands in this table until EndClass closes it, so new bindings must go
		// between the two calls.
		L.BeginClass(typeof(Tweener), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetOnFinished", new LuaInterface.LuaCSFunction(TweenerWrap.SetOnFinished));
		L.RegFunction("AddOnFinished", new LuaInterface.LuaCSFunction(TweenerWrap.AddOnFinished));
		L.RegFunction("RemoveOnFinished", new LuaInterface.LuaCSFunction(TweenerWrap.RemoveOnFinished));
		L.RegFunction("ClearOnFinished", new LuaInterface.LuaCSFunction(TweenerWrap.ClearOnFinished));
		L.RegFunction("Sample", new LuaInterface.LuaCSFunction(TweenerWrap.Sample));
		L.RegFunction("PlayForward", new LuaInterface.LuaCSFunction(TweenerWrap.PlayForward));
		L.RegFunction("PlayReverse", new LuaInterface.LuaCSFunction(TweenerWrap.PlayReverse));
		L.RegFunction("Play", new LuaInterface.LuaCSFunction(TweenerWrap.Play));
		L.RegFunction("ResetToBeginning", new LuaInterface.LuaCSFunction(TweenerWrap.ResetToBeginning));
		L.RegFunction("Pause", new LuaInterface.LuaCSFunction(TweenerWrap.Pause));
		L.RegFunction("Stop", new LuaInterface.LuaCSFunction(TweenerWrap.Stop));
		L.RegFunction("Toggle", new LuaInterface.LuaCSFunction(TweenerWrap.Toggle));
		L.RegFunction("SetStartToCurrentValue", new LuaInterface.LuaCSFunction(TweenerWrap.SetStartToCurrentValue));
		L.RegFunction("SetEndToCurrentValue", new LuaInterface.LuaCSFunction(TweenerWrap.SetEndToCurrentValue));
		// Lua's == on two Tweeners goes to op_Equality, and tostring() goes to ToLua's shared
		// op_ToString handler rather than a Tweener-specific one.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(TweenerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// RegVar pairs a getter with a setter for property-style access from Lua; current is
		// static on Tweener, so its callbacks do not read an instance from the stack.
		L.RegVar("current", new LuaInterface.LuaCSFunction(TweenerWrap.get_current), new LuaInterface.LuaCSFunction(TweenerWrap.set_current));
		L.RegVar("method", new LuaInterface.LuaCSFunction(TweenerWrap.get_method), new LuaInterface.LuaCSFunction(TweenerWrap.set_method));
		L.RegVar("style", new LuaInterface.LuaCSFunction(TweenerWrap.get_style), new LuaInterface.LuaCSFunction(TweenerWrap.set_style));
		L.RegVar("animationCurve", new LuaInterface.LuaCSFunction(TweenerWrap.get_animationCurve), new LuaInterface.LuaCSFunction(TweenerWrap.set_animationCurve));
		L.RegVar("ignoreTimeScale", new LuaInterface.LuaCSFunction(TweenerWrap.get_ignoreTimeScale), new LuaInterface.LuaCSFunction(TweenerWrap.set_ignoreTimeScale));
		L.RegVar("delay", new LuaInterface.LuaCSFunction(TweenerWrap.get_delay), new LuaInterface.LuaCSFunction(TweenerWrap.set_delay));
		L.RegVar("duration", new LuaInterface.LuaCSFunction(TweenerWrap.get_duration), new LuaInterface.LuaCSFunction(TweenerWrap.set_duration));
		L.RegVar("steeperCurves", new LuaInterface.LuaCSFunction(TweenerWrap.get_steeperCurves), new LuaInterface.LuaCSFunction(TweenerWrap.set_steeperCurves));
		L.RegVar("tweenGroup", new LuaInterface.LuaCSFunction(TweenerWrap.get_tweenGroup), new LuaInterface.LuaCSFunction(TweenerWrap.set_tweenGroup));
		L.RegVar("onFinished", new LuaInterface.LuaCSFunction(TweenerWrap.get_onFinished), new LuaInterface.LuaCSFunction(TweenerWrap.set_onFinished));
		// Passing null as the setter makes amountPerDelta read-only from Lua, and the same holds
		// for direction below.
		L.RegVar("amountPerDelta", new LuaInterface.LuaCSFunction(TweenerWrap.get_amountPerDelta), null);
		L.RegVar("tweenFactor", new LuaInterface.LuaCSFunction(TweenerWrap.get_tweenFactor), new LuaInterface.LuaCSFunction(TweenerWrap.set_tweenFactor));
		L.RegVar("direction", new LuaInterface.LuaCSFunction(TweenerWrap.get_direction), null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a native callback, which ahead-of-time compiled platforms
	/// need for functions handed to Lua as LuaCSFunction pointers; every callback here carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetOnFinished(System.IntPtr L)
	{
		int result;
		try
		{
			// Exactly two stack values are expected: the Tweener receiver and the callback to
			// install.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			System.Action action = null;
			// Argument 2 may arrive either as a raw Lua function or as a System.Action that is
			// already wrapped; the type test picks which conversion to use.
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				// Anything that is not a Lua function must already be a System.Action, and
				// CheckObject validates that before the cast.
				action = (System.Action)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action));
			}
			else
			{
				// A Lua function is first turned into a LuaFunction reference and then wrapped by
				// DelegateFactory into a new System.Action that calls back into Lua when invoked.
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				action = (DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action);
			}
			// The converted action goes to Tweener.SetOnFinished, and result 0 tells Lua the call
			// returns no values.
			tweener.SetOnFinished(action);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int AddOnFinished(System.IntPtr L)
	{
		int result;
		try
		{
			// Same two-argument shape as SetOnFinished: receiver first, callback second.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			System.Action action = null;
			// Uses the same Lua-function-or-Action conversion as SetOnFinished before handing the
			// delegate to AddOnFinished.
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				action = (System.Action)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				action = (DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action);
			}
			tweener.AddOnFinished(action);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveOnFinished(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			System.Action action = null;
			// Converts argument 2 with the same two branches as SetOnFinished; a Lua function
			// again goes through DelegateFactory.CreateDelegate before removal.
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				action = (System.Action)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				action = (DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action);
			}
			tweener.RemoveOnFinished(action);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ClearOnFinished(System.IntPtr L)
	{
		int result;
		try
		{
			// Only the receiver is expected, because clearing the callbacks takes no argument.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			tweener.ClearOnFinished();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Sample(System.IntPtr L)
	{
		int result;
		try
		{
			// Sample needs three stack values: the receiver, a numeric factor and a boolean
			// finished flag, in that order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			// luaL_checknumber yields a double that is narrowed to float here, so a Lua value of
			// 0.5 arrives as 0.5f while very fine fractions lose precision.
			float factor = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// luaL_checkboolean reads the finished flag from index 2 of the argument list, stack
			// index 3.
			bool isFinished = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			tweener.Sample(factor, isFinished);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayForward(System.IntPtr L)
	{
		int result;
		try
		{
			// PlayForward, PlayReverse, ResetToBeginning, Pause, Stop, Toggle and the two
			// SetXToCurrentValue wrappers all share this shape: exactly one argument, the
			// receiver, and no return value.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			tweener.PlayForward();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayReverse(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			tweener.PlayReverse();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Play(System.IntPtr L)
	{
		int result;
		try
		{
			// Play takes the direction as a boolean at index 2, so Play(true) and Play(false)
			// select the two directions through one binding.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			bool forward = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			tweener.Play(forward);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ResetToBeginning(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			tweener.ResetToBeginning();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Pause(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			tweener.Pause();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Stop(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			tweener.Stop();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Toggle(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			tweener.Toggle();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetStartToCurrentValue(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			tweener.SetStartToCurrentValue();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetEndToCurrentValue(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Tweener tweener = (Tweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(Tweener));
			tweener.SetEndToCurrentValue();
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			// Lua calls __eq with both operands, so exactly two values are expected.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, and the cast to UnityEngine.Object throws an
			// InvalidCastException for any other CLR type; the catch below turns that into the Lua
			// error.
			UnityEngine.Object lhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Both variables are typed UnityEngine.Object, so == resolves to Unity's overloaded
			// operator rather than plain reference equality; under that operator a destroyed
			// object compares equal to null.
			bool b = lhs == rhs;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			// One boolean is pushed, so the callback reports one return value.
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_current(System.IntPtr L)
	{
		int result;
		try
		{
			// current is static, so nothing is read from the stack; the pushed value is whatever
			// Tweener.current holds at the moment of the call.
			LuaInterface.ToLua.Push(L, Tweener.current);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_method(System.IntPtr L)
	{
		// o records whether a receiver was found, so the catch can tell the two failures apart.
		// With a nil receiver the cast yields null and the member access throws, and Lua sees
		// "attempt to index method on a nil value". In every other case the exception's own
		// message is passed on. All getters and setters below follow this pattern.
		object o = null;
		int result;
		try
		{
			// ToObject does not type-check, so a non-Tweener receiver fails at the cast on the
			// next line; o is already non-null then, so the exception's own message is the one
			// reported.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			Tweener.Method method = tweener.method;
			// Tweener.Method is pushed through ToLua.Push, so Lua receives the enum value rather
			// than a plain number.
			LuaInterface.ToLua.Push(L, method);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index method on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_style(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			Tweener.Style style = tweener.style;
			LuaInterface.ToLua.Push(L, style);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index style on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_animationCurve(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			UnityEngine.AnimationCurve animationCurve = tweener.animationCurve;
			// The AnimationCurve is pushed as a userdata object, so Lua receives a reference to
			// the curve the Tweener holds.
			LuaInterface.ToLua.PushObject(L, animationCurve);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index animationCurve on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ignoreTimeScale(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			bool ignoreTimeScale = tweener.ignoreTimeScale;
			// The C# bool becomes a native Lua boolean.
			LuaInterface.LuaDLL.lua_pushboolean(L, ignoreTimeScale);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index ignoreTimeScale on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_delay(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			float delay = tweener.delay;
			// delay is widened from float to a Lua number; duration, amountPerDelta and
			// tweenFactor below are pushed the same way.
			LuaInterface.LuaDLL.lua_pushnumber(L, delay);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index delay on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_duration(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			float duration = tweener.duration;
			LuaInterface.LuaDLL.lua_pushnumber(L, duration);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index duration on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_steeperCurves(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			bool steeperCurves = tweener.steeperCurves;
			LuaInterface.LuaDLL.lua_pushboolean(L, steeperCurves);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index steeperCurves on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_tweenGroup(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			int tweenGroup = tweener.tweenGroup;
			// tweenGroup is pushed as a Lua integer, unlike the float properties, which are pushed
			// as numbers.
			LuaInterface.LuaDLL.lua_pushinteger(L, tweenGroup);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index tweenGroup on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onFinished(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			System.Collections.Generic.List<System.Action> onFinished = tweener.onFinished;
			// The list itself is pushed as an object, so Lua code holds the same
			// List<System.Action> instance that the Tweener uses.
			LuaInterface.ToLua.PushObject(L, onFinished);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index onFinished on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_amountPerDelta(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			// amountPerDelta has only this getter and no setter.
			float amountPerDelta = tweener.amountPerDelta;
			LuaInterface.LuaDLL.lua_pushnumber(L, amountPerDelta);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index amountPerDelta on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_tweenFactor(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			float tweenFactor = tweener.tweenFactor;
			LuaInterface.LuaDLL.lua_pushnumber(L, tweenFactor);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index tweenFactor on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_direction(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			AnimationOrTween.Direction direction = tweener.direction;
			// direction is pushed as an AnimationOrTween.Direction enum value and, like
			// amountPerDelta, is read-only from Lua.
			LuaInterface.ToLua.Push(L, direction);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index direction on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_current(System.IntPtr L)
	{
		int result;
		try
		{
			// Only stack index 2 is read, because a static setter has no receiver;
			// CheckUnityObject validates that the value is a Tweener before the cast.
			Tweener current = (Tweener)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(Tweener));
			Tweener.current = current;
			result = 0;
		}
		catch (System.Exception e)
		{
			// Unlike the instance setters, no nil-receiver message is substituted here, because no
			// receiver is read from the stack.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_method(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			// o is set before the value is checked, so a bad value on a valid receiver reports the
			// exception's own message rather than the nil-receiver text.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			// The new value must check as Tweener.Method, so an arbitrary number or string raises
			// an error instead of being stored.
			Tweener.Method method = (Tweener.Method)LuaInterface.ToLua.CheckObject(L, 2, typeof(Tweener.Method));
			tweener.method = method;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index method on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_style(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			// Style is validated the same way as Method before it is assigned.
			Tweener.Style style = (Tweener.Style)LuaInterface.ToLua.CheckObject(L, 2, typeof(Tweener.Style));
			tweener.style = style;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index style on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_animationCurve(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			// The curve argument is checked as UnityEngine.AnimationCurve and then stored on the
			// Tweener as a reference.
			UnityEngine.AnimationCurve animationCurve = (UnityEngine.AnimationCurve)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AnimationCurve));
			tweener.animationCurve = animationCurve;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index animationCurve on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ignoreTimeScale(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			// luaL_checkboolean reads the new flag; steeperCurves below uses the same check.
			bool ignoreTimeScale = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			tweener.ignoreTimeScale = ignoreTimeScale;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index ignoreTimeScale on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_delay(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			// The Lua number is narrowed to float before assignment; duration and tweenFactor
			// follow the same path.
			float delay = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			tweener.delay = delay;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index delay on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_duration(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			float duration = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			tweener.duration = duration;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index duration on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_steeperCurves(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			bool steeperCurves = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			tweener.steeperCurves = steeperCurves;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index steeperCurves on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_tweenGroup(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			// The Lua number is cast straight to int, which truncates toward zero: 2.9 becomes 2
			// and -1.5 becomes -1.
			int tweenGroup = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			tweener.tweenGroup = tweenGroup;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index tweenGroup on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onFinished(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			// The new value must check as a List<System.Action>; a plain Lua function or table is
			// not converted here.
			System.Collections.Generic.List<System.Action> onFinished = (System.Collections.Generic.List<System.Action>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<System.Action>));
			// The Tweener's list reference is replaced with the one passed in, so later
			// Add/Remove/Clear calls act on that list.
			tweener.onFinished = onFinished;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index onFinished on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_tweenFactor(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Tweener tweener = (Tweener)o;
			// tweenFactor accepts any Lua number and narrows it to float; the shown code applies
			// no range check before the assignment.
			float tweenFactor = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			tweener.tweenFactor = tweenFactor;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o != null) ? e.Message : "attempt to index tweenFactor on a nil value");
		}
		return result;
	}
}
