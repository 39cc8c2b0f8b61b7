/*
 * Exposes the TweenJump component to Lua through the ToLua binding layer. Register builds the Lua
 * class table with Tweener as its base and binds each Lua-visible name to a static callback. Each
 * callback reads its arguments from the Lua stack, calls the matching TweenJump member, pushes any
 * result, and returns how many values it pushed. C# exceptions are caught and passed to
 * toluaL_exception so they surface as Lua errors. Property accessors all take the instance as
 * argument 1, and setters take the new value as argument 2.
 */
using System;
using LuaInterface;
using UnityEngine;

public class TweenJumpWrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar call must come between BeginClass and EndClass so they land
		// in this class's table; Tweener is registered as the base type.
		L.BeginClass(typeof(TweenJump), typeof(Tweener));
		L.RegFunction("Begin", Begin);
		L.RegFunction("ChangeTarget2Transform", ChangeTarget2Transform);
		L.RegFunction("ChangeTarget2Pos", ChangeTarget2Pos);
		L.RegFunction("SetStartToCurrentValue", SetStartToCurrentValue);
		L.RegFunction("SetEndToCurrentValue", SetEndToCurrentValue);
		// Lua's == on two TweenJump values is routed to op_Equality.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("_from", get__from, set__from);
		L.RegVar("_to", get__to, set__to);
		L.RegVar("_speed", get__speed, set__speed);
		L.RegVar("_gravity", get__gravity, set__gravity);
		L.RegVar("_target", get__target, set__target);
		L.RegVar("_worldSpace", get__worldSpace, set__worldSpace);
		// cachedTransform and cachedGo are given a null setter, so Lua can read them but not
		// assign them.
		L.RegVar("cachedTransform", get_cachedTransform, null);
		L.RegVar("cachedGo", get_cachedGo, null);
		L.RegVar("value", get_value, set_value);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback lets native Lua call this static method on ahead-of-time compiled
	/// platforms such as IL2CPP.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Begin(IntPtr L)
	{
		try
		{
			// The overload is picked by the argument count and then by the first matching type
			// check, tried in order. For example, (tween, 1.5, someTransform, 2) has count 4 and
			// matches the first branch, so the instance Begin runs and nothing is returned to Lua.
			int count = LuaDLL.lua_gettop(L);
			if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(TweenJump), typeof(float), typeof(Transform), typeof(float)))
			{
				TweenJump tweenJump = (TweenJump)ToLua.ToObject(L, 1);
				float duration = (float)LuaDLL.lua_tonumber(L, 2);
				Transform targetTransform = (Transform)ToLua.ToObject(L, 3);
				float jumpHeightY = (float)LuaDLL.lua_tonumber(L, 4);
				tweenJump.Begin(duration, targetTransform, jumpHeightY);
				return 0;
			}
			// With a GameObject as argument 1, the static Begin is called, and the TweenJump it
			// returns is pushed, so this form gives Lua one result.
			if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(GameObject), typeof(float), typeof(Transform), typeof(float)))
			{
				GameObject go = (GameObject)ToLua.ToObject(L, 1);
				float duration = (float)LuaDLL.lua_tonumber(L, 2);
				Transform targetTransform = (Transform)ToLua.ToObject(L, 3);
				float jumpHeightY = (float)LuaDLL.lua_tonumber(L, 4);
				TweenJump o = TweenJump.Begin(go, duration, targetTransform, jumpHeightY);
				ToLua.Push(L, o);
				return 1;
			}
			// The five-argument forms take x and z numbers in place of a Transform, in the same
			// instance-then-static order.
			if (count == 5 && TypeChecker.CheckTypes(L, 1, typeof(TweenJump), typeof(float), typeof(float), typeof(float), typeof(float)))
			{
				TweenJump tweenJump = (TweenJump)ToLua.ToObject(L, 1);
				float duration = (float)LuaDLL.lua_tonumber(L, 2);
				float x = (float)LuaDLL.lua_tonumber(L, 3);
				float z = (float)LuaDLL.lua_tonumber(L, 4);
				float jumpHeightY = (float)LuaDLL.lua_tonumber(L, 5);
				tweenJump.Begin(duration, x, z, jumpHeightY);
				return 0;
			}
			if (count == 5 && TypeChecker.CheckTypes(L, 1, typeof(GameObject), typeof(float), typeof(float), typeof(float), typeof(float)))
			{
				GameObject go = (GameObject)ToLua.ToObject(L, 1);
				float duration = (float)LuaDLL.lua_tonumber(L, 2);
				float x = (float)LuaDLL.lua_tonumber(L, 3);
				float z = (float)LuaDLL.lua_tonumber(L, 4);
				float jumpHeightY = (float)LuaDLL.lua_tonumber(L, 5);
				TweenJump o = TweenJump.Begin(go, duration, x, z, jumpHeightY);
				ToLua.Push(L, o);
				return 1;
			}
			// This is reached when no count and type combination matched, for example a string
			// passed as the duration.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: TweenJump.Begin");
		}
		catch (Exception e)
		{
			// The conversion keeps a .NET exception from crossing the native Lua boundary.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeTarget2Transform(IntPtr L)
	{
		try
		{
			// Exactly two stack values are required, so an extra argument is an error rather than
			// being ignored.
			ToLua.CheckArgsCount(L, 2);
			TweenJump tweenJump = (TweenJump)ToLua.CheckObject(L, 1, typeof(TweenJump));
			// CheckUnityObject raises a Lua error if argument 2 is not a Transform.
			Transform newTargetTransform = (Transform)ToLua.CheckUnityObject(L, 2, typeof(Transform));
			tweenJump.ChangeTarget2Transform(newTargetTransform);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeTarget2Pos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TweenJump tweenJump = (TweenJump)ToLua.CheckObject(L, 1, typeof(TweenJump));
			// luaL_checknumber errors on a non-number, and the Lua double is narrowed to float.
			float x = (float)LuaDLL.luaL_checknumber(L, 2);
			float z = (float)LuaDLL.luaL_checknumber(L, 3);
			tweenJump.ChangeTarget2Pos(x, z);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetStartToCurrentValue(IntPtr L)
	{
		try
		{
			// The instance is the only argument.
			ToLua.CheckArgsCount(L, 1);
			TweenJump tweenJump = (TweenJump)ToLua.CheckObject(L, 1, typeof(TweenJump));
			tweenJump.SetStartToCurrentValue();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetEndToCurrentValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TweenJump tweenJump = (TweenJump)ToLua.CheckObject(L, 1, typeof(TweenJump));
			tweenJump.SetEndToCurrentValue();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Neither operand is type-checked, but a non-UnityEngine.Object value fails the cast
			// and becomes a Lua error through the catch.
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This uses Unity's overloaded == on UnityEngine.Object, not plain reference equality.
			bool b = lhs == rhs;
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__from(IntPtr L)
	{
		// obj is declared outside the try so the catch can tell a nil instance apart. In that case
		// the cast of null succeeds, the field read throws, and the message reads "attempt to
		// index _from on a nil value" instead of the .NET text.
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			// Vector3 is a struct, so Lua receives its components and not a link to the field.
			// Changing the Lua value leaves the tween unchanged.
			Vector3 _from = tweenJump._from;
			ToLua.Push(L, _from);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _from on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__to(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			// This follows the same nil-instance reporting as get__from.
			Vector3 _to = tweenJump._to;
			ToLua.Push(L, _to);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _to on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__speed(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			float _speed = tweenJump._speed;
			// The float is widened to a Lua number.
			LuaDLL.lua_pushnumber(L, _speed);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _speed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__gravity(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			float _gravity = tweenJump._gravity;
			// The same pattern as _speed applies to _gravity.
			LuaDLL.lua_pushnumber(L, _gravity);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _gravity on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__target(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			Transform _target = tweenJump._target;
			// A Transform is a reference type, so Lua gets a handle to the same object the tween
			// uses.
			ToLua.Push(L, _target);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _target on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__worldSpace(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			bool _worldSpace = tweenJump._worldSpace;
			// This is pushed as a Lua boolean, not a number.
			LuaDLL.lua_pushboolean(L, _worldSpace);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _worldSpace on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cachedTransform(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			Transform cachedTransform = tweenJump.cachedTransform;
			// There is no setter for this field; see Register.
			ToLua.Push(L, cachedTransform);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index cachedTransform on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cachedGo(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			GameObject cachedGo = tweenJump.cachedGo;
			// Like cachedTransform, this is read-only from Lua.
			ToLua.Push(L, cachedGo);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index cachedGo on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_value(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			// value is read as a Vector3 and copied out, the same as _from.
			Vector3 value = tweenJump.value;
			ToLua.Push(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index value on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__from(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			// ToVector3 converts argument 2 into a Vector3. Assigning it replaces all three
			// components of _from at once.
			Vector3 from = ToLua.ToVector3(L, 2);
			tweenJump._from = from;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _from on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__to(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			// The same conversion as set__from applies, writing _to.
			Vector3 to = ToLua.ToVector3(L, 2);
			tweenJump._to = to;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _to on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__speed(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			// Setters use luaL_checknumber, so a non-numeric value raises a Lua error before the
			// field is touched.
			float _speed = (float)LuaDLL.luaL_checknumber(L, 2);
			tweenJump._speed = _speed;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _speed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__gravity(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			// A non-number leaves _gravity unchanged, because the check throws before the
			// assignment.
			float _gravity = (float)LuaDLL.luaL_checknumber(L, 2);
			tweenJump._gravity = _gravity;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _gravity on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__target(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			// CheckUnityObject requires a Transform in argument 2; other types raise an error.
			Transform _target = (Transform)ToLua.CheckUnityObject(L, 2, typeof(Transform));
			tweenJump._target = _target;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _target on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__worldSpace(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			// luaL_checkboolean requires a Lua boolean in argument 2.
			bool _worldSpace = LuaDLL.luaL_checkboolean(L, 2);
			tweenJump._worldSpace = _worldSpace;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index _worldSpace on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_value(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TweenJump tweenJump = (TweenJump)obj;
			// The Vector3 is converted from Lua before assignment, so a conversion failure leaves
			// value unchanged.
			Vector3 value = ToLua.ToVector3(L, 2);
			tweenJump.value = value;
			return 0;
		}
		catch (Exception e)
		{
			// A nil instance is reported with the same message style as every other accessor.
			return LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index value on a nil value");
		}
	}
}
