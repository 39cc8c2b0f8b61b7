/*
 * Exposes UIDrogEventListener to Lua through tolua, following the same pattern as the drag
 * wrapper. Register binds Get, OnDrop, the __eq and __tostring metamethods and three fields to
 * static callbacks. Each callback reads arguments from the Lua stack, acts on the listener, pushes
 * any result and returns the number of values pushed. The _onDrop setter wraps a Lua function into
 * an Action<GameObject> stored on the listener. Exceptions in any callback become Lua errors
 * through toluaL_exception.
 */
using System;
using LuaInterface;

public class UIDrogEventListenerWrap
{
	/// <summary>
	/// Every member must be declared between BeginClass and EndClass; MonoBehaviour is given as the
	/// base type.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIDrogEventListener), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Get", new LuaCSFunction(UIDrogEventListenerWrap.Get));
		L.RegFunction("OnDrop", new LuaCSFunction(UIDrogEventListenerWrap.OnDrop));
		L.RegFunction("__eq", new LuaCSFunction(UIDrogEventListenerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("_onDrop", new LuaCSFunction(UIDrogEventListenerWrap.get__onDrop), new LuaCSFunction(UIDrogEventListenerWrap.set__onDrop));
		L.RegVar("_param", new LuaCSFunction(UIDrogEventListenerWrap.get__param), new LuaCSFunction(UIDrogEventListenerWrap.set__param));
		L.RegVar("_pointEventData", new LuaCSFunction(UIDrogEventListenerWrap.get__pointEventData), new LuaCSFunction(UIDrogEventListenerWrap.set__pointEventData));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Get(IntPtr L)
	{
		int result;
		try
		{
			// Takes exactly one GameObject and pushes whatever UIDrogEventListener.Get returns for
			// it as the single result.
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject go = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			UIDrogEventListener o = UIDrogEventListener.Get(go);
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDrop(IntPtr L)
	{
		int result;
		try
		{
			// Argument 1 is the listener and argument 2 a PointerEventData, both checked; OnDrop
			// is invoked directly and no value goes back to Lua.
			ToLua.CheckArgsCount(L, 2);
			UIDrogEventListener uIDrogEventListener = (UIDrogEventListener)ToLua.CheckObject(L, 1, typeof(UIDrogEventListener));
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			uIDrogEventListener.OnDrop(eventData);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		int result;
		try
		{
			// Both values are fetched without type checks and cast to UnityEngine.Object. Its
			// overloaded == treats a destroyed object as equal to null, and a non-Unity value
			// fails the cast and becomes a Lua error.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool b = lhs == rhs;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__onDrop(IntPtr L)
	{
		// Kept outside the try so the catch can report a nil self with the index message instead
		// of the raw exception text.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIDrogEventListener uIDrogEventListener = (UIDrogEventListener)obj;
			Action<UnityEngine.GameObject> callback = uIDrogEventListener._onDrop;
			// The delegate is pushed as stored and is null when no drop handler has been assigned.
			ToLua.Push(L, callback);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _onDrop on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__param(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIDrogEventListener uIDrogEventListener = (UIDrogEventListener)obj;
			object param = uIDrogEventListener._param;
			ToLua.Push(L, param);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _param on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__pointEventData(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIDrogEventListener uIDrogEventListener = (UIDrogEventListener)obj;
			UnityEngine.EventSystems.PointerEventData pointEventData = uIDrogEventListener._pointEventData;
			ToLua.PushObject(L, pointEventData);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _pointEventData on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__onDrop(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIDrogEventListener uIDrogEventListener = (UIDrogEventListener)obj;
			Action<UnityEngine.GameObject> callback = null;
			// A Lua function is wrapped by DelegateFactory into an Action<GameObject>. Any other
			// value must already be that delegate type, or CheckObject raises an error.
			LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaTypes.LUA_TFUNCTION)
			{
				callback = (Action<UnityEngine.GameObject>)ToLua.CheckObject(L, 2, typeof(Action<UnityEngine.GameObject>));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				// The as cast gives null if the factory returns a different type, which clears the
				// handler instead of failing.
				callback = (DelegateFactory.CreateDelegate(typeof(Action<UnityEngine.GameObject>), func) as Action<UnityEngine.GameObject>);
			}
			// Plain assignment replaces whatever drop handler was set before, so only one is kept.
			uIDrogEventListener._onDrop = callback;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _onDrop on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__param(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIDrogEventListener uIDrogEventListener = (UIDrogEventListener)obj;
			// Whatever Lua value sits at index 2 is converted and stored as an object, with no
			// type check.
			object param = ToLua.ToVarObject(L, 2);
			uIDrogEventListener._param = param;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _param on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__pointEventData(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIDrogEventListener uIDrogEventListener = (UIDrogEventListener)obj;
			// Checked against PointerEventData, unlike _param, so a value of the wrong type raises
			// a Lua error and leaves the field untouched.
			UnityEngine.EventSystems.PointerEventData pointEventData = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			uIDrogEventListener._pointEventData = pointEventData;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _pointEventData on a nil value" : e.Message);
		}
		return result;
	}
}
