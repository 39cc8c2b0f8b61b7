/*
 * Exposes the VisibleChecker component to Lua through the ToLua binding layer. Register declares
 * the class as a MonoBehaviour subclass and binds a static factory, an equality metamethod, a
 * tostring metamethod and getter/setter pairs for four fields. Each callback reads its arguments
 * from the Lua stack at L, works on VisibleChecker, pushes any result and returns how many values
 * it pushed. Every callback catches exceptions and passes them to toluaL_exception, so the error
 * is reported on the Lua side.
 */
using System;
using LuaInterface;
using UnityEngine;

public class VisibleCheckerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The RegFunction and RegVar calls between BeginClass and EndClass attach to the
		// VisibleChecker class table, with MonoBehaviour as its base.
		L.BeginClass(typeof(VisibleChecker), typeof(MonoBehaviour), null);
		L.RegFunction("Get", VisibleCheckerWrap.Get);
		L.RegFunction("__eq", VisibleCheckerWrap.op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("_level", VisibleCheckerWrap.get__level, VisibleCheckerWrap.set__level);
		L.RegVar("_renderers", VisibleCheckerWrap.get__renderers, VisibleCheckerWrap.set__renderers);
		L.RegVar("_isVisible", VisibleCheckerWrap.get__isVisible, VisibleCheckerWrap.set__isVisible);
		L.RegVar("_onVisibleCallback", VisibleCheckerWrap.get__onVisibleCallback, VisibleCheckerWrap.set__onVisibleCallback);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Get(IntPtr L)
	{
		int result;
		try
		{
			// Get takes exactly two arguments: a GameObject at index 1 and a level at index 2. The
			// int cast truncates the Lua number, so a level of 2.7 arrives as 2.
			ToLua.CheckArgsCount(L, 2);
			GameObject go = (GameObject)ToLua.CheckUnityObject(L, 1, typeof(GameObject));
			int level = (int)LuaDLL.luaL_checknumber(L, 2);
			VisibleChecker visibleChecker = VisibleChecker.Get(go, level);
			ToLua.Push(L, visibleChecker);
			// The return value is the count of values pushed; the checker is the single result.
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Both operands are typed as UnityEngine.Object, so == uses Unity's overloaded
			// operator rather than plain reference equality.
			bool b = lhs == rhs;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__level(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// Index 1 is the instance the field is read from. If it is nil, obj stays null,
			// reading the field throws, and the catch reports an "attempt to index" message
			// instead. If obj is non-null but of another type, the cast throws and ex.Message is
			// reported.
			obj = ToLua.ToObject(L, 1);
			VisibleChecker visibleChecker = (VisibleChecker)obj;
			int level = visibleChecker._level;
			LuaDLL.lua_pushinteger(L, level);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, (obj != null) ? ex.Message : "attempt to index _level on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__renderers(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VisibleChecker visibleChecker = (VisibleChecker)obj;
			Renderer[] renderers = visibleChecker._renderers;
			ToLua.Push(L, renderers);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, (obj != null) ? ex.Message : "attempt to index _renderers on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__isVisible(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VisibleChecker visibleChecker = (VisibleChecker)obj;
			bool isVisible = visibleChecker._isVisible;
			LuaDLL.lua_pushboolean(L, isVisible);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, (obj != null) ? ex.Message : "attempt to index _isVisible on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__onVisibleCallback(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VisibleChecker visibleChecker = (VisibleChecker)obj;
			Action<bool> onVisibleCallback = visibleChecker._onVisibleCallback;
			// The delegate is pushed as stored, so Lua receives whatever Action<bool> the
			// component currently holds.
			ToLua.Push(L, onVisibleCallback);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, (obj != null) ? ex.Message : "attempt to index _onVisibleCallback on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__level(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VisibleChecker visibleChecker = (VisibleChecker)obj;
			// The new value comes from index 2 and is truncated to an int, just as in Get.
			int level = (int)LuaDLL.luaL_checknumber(L, 2);
			visibleChecker._level = level;
			// Setters push nothing, so they return 0.
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, (obj != null) ? ex.Message : "attempt to index _level on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__renderers(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VisibleChecker visibleChecker = (VisibleChecker)obj;
			// CheckObjectArray converts the Lua value at index 2 into a Renderer array before it
			// replaces the field.
			Renderer[] renderers = ToLua.CheckObjectArray<Renderer>(L, 2);
			visibleChecker._renderers = renderers;
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, (obj != null) ? ex.Message : "attempt to index _renderers on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__isVisible(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VisibleChecker visibleChecker = (VisibleChecker)obj;
			// luaL_checkboolean reads index 2 as a boolean for the new visibility flag.
			bool isVisible = LuaDLL.luaL_checkboolean(L, 2);
			visibleChecker._isVisible = isVisible;
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, (obj != null) ? ex.Message : "attempt to index _isVisible on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__onVisibleCallback(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VisibleChecker visibleChecker = (VisibleChecker)obj;
			Action<bool> onVisibleCallback = null;
			LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
			// A value at index 2 that is not a Lua function must already be an Action<bool>
			// object. A Lua function is wrapped instead.
			if (luaTypes != LuaTypes.LUA_TFUNCTION)
			{
				onVisibleCallback = (Action<bool>)ToLua.CheckObject(L, 2, typeof(Action<bool>));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				// DelegateFactory builds an Action<bool> that calls the Lua function. The as cast
				// leaves the callback null if the factory returns any other delegate type.
				onVisibleCallback = (DelegateFactory.CreateDelegate(typeof(Action<bool>), func) as Action<bool>);
			}
			visibleChecker._onVisibleCallback = onVisibleCallback;
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, (obj != null) ? ex.Message : "attempt to index _onVisibleCallback on a nil value");
		}
		return result;
	}
}
