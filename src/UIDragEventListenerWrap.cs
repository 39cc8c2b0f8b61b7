/*
 * Exposes UIDragEventListener to Lua through tolua. Register declares the class, two metamethods,
 * four methods and five fields, and binds each to a static callback below. Every callback reads
 * its arguments from the Lua stack at L, then calls or touches the listener. It pushes any result
 * and returns how many values it pushed. A listener obtained through Get can have Lua functions
 * assigned to its callback fields, which the setters wrap as C# delegates. Any exception inside a
 * callback is caught and passed to toluaL_exception, so it surfaces as a Lua error instead of
 * escaping into native code.
 */
using System;
using LuaInterface;

public class UIDragEventListenerWrap
{
	/// <summary>
	/// BeginClass and EndClass bracket the registrations, so each RegFunction and RegVar call has
	/// to stay between them. The class is registered with MonoBehaviour as its base type.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIDragEventListener), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Get", new LuaCSFunction(UIDragEventListenerWrap.Get));
		L.RegFunction("OnBeginDrag", new LuaCSFunction(UIDragEventListenerWrap.OnBeginDrag));
		L.RegFunction("OnDrag", new LuaCSFunction(UIDragEventListenerWrap.OnDrag));
		L.RegFunction("OnEndDrag", new LuaCSFunction(UIDragEventListenerWrap.OnEndDrag));
		// __eq routes Lua's == on two wrapped values to op_Equality below, while __tostring uses
		// the shared ToLua helper.
		L.RegFunction("__eq", new LuaCSFunction(UIDragEventListenerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so reading or assigning the field from Lua
		// goes through the matching get__ and set__ callbacks.
		L.RegVar("_onBeginDrag", new LuaCSFunction(UIDragEventListenerWrap.get__onBeginDrag), new LuaCSFunction(UIDragEventListenerWrap.set__onBeginDrag));
		L.RegVar("_onDrag", new LuaCSFunction(UIDragEventListenerWrap.get__onDrag), new LuaCSFunction(UIDragEventListenerWrap.set__onDrag));
		L.RegVar("_onDragOut", new LuaCSFunction(UIDragEventListenerWrap.get__onDragOut), new LuaCSFunction(UIDragEventListenerWrap.set__onDragOut));
		L.RegVar("_param", new LuaCSFunction(UIDragEventListenerWrap.get__param), new LuaCSFunction(UIDragEventListenerWrap.set__param));
		L.RegVar("_pointEventData", new LuaCSFunction(UIDragEventListenerWrap.get__pointEventData), new LuaCSFunction(UIDragEventListenerWrap.set__pointEventData));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method be handed to native code as a LuaCSFunction under
	/// ahead-of-time compilation, and every callback in the class carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Get(IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument is accepted and it must be a GameObject; whatever
			// UIDragEventListener.Get returns for it is pushed as the single result.
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject go = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			UIDragEventListener o = UIDragEventListener.Get(go);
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
	private static int OnBeginDrag(IntPtr L)
	{
		int result;
		try
		{
			// Argument 1 is the listener, which is self in a Lua colon call, and argument 2 is the
			// PointerEventData. Both are type-checked, and the method returns 0 because the call
			// gives Lua no values.
			ToLua.CheckArgsCount(L, 2);
			UIDragEventListener uIDragEventListener = (UIDragEventListener)ToLua.CheckObject(L, 1, typeof(UIDragEventListener));
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			uIDragEventListener.OnBeginDrag(eventData);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDrag(IntPtr L)
	{
		int result;
		try
		{
			// Same shape as OnBeginDrag: two checked arguments, the handler is invoked directly,
			// and nothing is pushed back.
			ToLua.CheckArgsCount(L, 2);
			UIDragEventListener uIDragEventListener = (UIDragEventListener)ToLua.CheckObject(L, 1, typeof(UIDragEventListener));
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			uIDragEventListener.OnDrag(eventData);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnEndDrag(IntPtr L)
	{
		int result;
		try
		{
			// Same shape again, this time forwarding to the listener's OnEndDrag.
			ToLua.CheckArgsCount(L, 2);
			UIDragEventListener uIDragEventListener = (UIDragEventListener)ToLua.CheckObject(L, 1, typeof(UIDragEventListener));
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			uIDragEventListener.OnEndDrag(eventData);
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
			// ToObject rather than CheckObject is used, so both values are fetched unchecked and
			// cast to UnityEngine.Object; a non-Unity value makes the cast throw, and the catch
			// turns that into a Lua error.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==, so a destroyed listener compares equal
			// to a null one.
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
	private static int get__onBeginDrag(IntPtr L)
	{
		// obj is declared outside the try so the catch can tell a nil self from other failures.
		// When argument 1 is nil, the cast yields null and reading the field throws, so the catch
		// reports the nil-index message instead of the exception text.
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIDragEventListener uIDragEventListener = (UIDragEventListener)obj;
			Action<UnityEngine.GameObject> callback = uIDragEventListener._onBeginDrag;
			// The stored delegate is pushed unchanged and is null when no callback has been set.
			ToLua.Push(L, callback);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _onBeginDrag on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__onDrag(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIDragEventListener uIDragEventListener = (UIDragEventListener)obj;
			// This field's Action takes a GameObject and a Vector2, so it is a different delegate
			// type from the other two callback fields.
			Action<UnityEngine.GameObject, UnityEngine.Vector2> callback = uIDragEventListener._onDrag;
			ToLua.Push(L, callback);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _onDrag on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__onDragOut(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIDragEventListener uIDragEventListener = (UIDragEventListener)obj;
			Action<UnityEngine.GameObject> callback = uIDragEventListener._onDragOut;
			ToLua.Push(L, callback);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _onDragOut on a nil value" : e.Message);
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
			UIDragEventListener uIDragEventListener = (UIDragEventListener)obj;
			// _param holds an arbitrary object and goes back through the general Push overload.
			object param = uIDragEventListener._param;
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
			UIDragEventListener uIDragEventListener = (UIDragEventListener)obj;
			UnityEngine.EventSystems.PointerEventData pointEventData = uIDragEventListener._pointEventData;
			// The event data goes out through PushObject, while the other getters in this class
			// use Push.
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
	private static int set__onBeginDrag(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIDragEventListener uIDragEventListener = (UIDragEventListener)obj;
			Action<UnityEngine.GameObject> callback = null;
			LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
			// A Lua function is wrapped into an Action<GameObject> by DelegateFactory. Any other
			// value must already be an object of that delegate type, or CheckObject raises an
			// error.
			if (luaTypes != LuaTypes.LUA_TFUNCTION)
			{
				callback = (Action<UnityEngine.GameObject>)ToLua.CheckObject(L, 2, typeof(Action<UnityEngine.GameObject>));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				// The as cast yields null if the factory returns some other type, which would
				// clear the field rather than throw.
				callback = (DelegateFactory.CreateDelegate(typeof(Action<UnityEngine.GameObject>), func) as Action<UnityEngine.GameObject>);
			}
			// Plain assignment replaces any earlier handler instead of combining with it, so each
			// field holds one callback at a time.
			uIDragEventListener._onBeginDrag = callback;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _onBeginDrag on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__onDrag(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIDragEventListener uIDragEventListener = (UIDragEventListener)obj;
			Action<UnityEngine.GameObject, UnityEngine.Vector2> callback = null;
			LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
			// Same dispatch as set__onBeginDrag, but for the Action taking a GameObject and a
			// Vector2.
			if (luaTypes != LuaTypes.LUA_TFUNCTION)
			{
				callback = (Action<UnityEngine.GameObject, UnityEngine.Vector2>)ToLua.CheckObject(L, 2, typeof(Action<UnityEngine.GameObject, UnityEngine.Vector2>));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				callback = (DelegateFactory.CreateDelegate(typeof(Action<UnityEngine.GameObject, UnityEngine.Vector2>), func) as Action<UnityEngine.GameObject, UnityEngine.Vector2>);
			}
			uIDragEventListener._onDrag = callback;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _onDrag on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__onDragOut(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIDragEventListener uIDragEventListener = (UIDragEventListener)obj;
			Action<UnityEngine.GameObject> callback = null;
			LuaTypes luaTypes = LuaDLL.lua_type(L, 2);
			// Same dispatch as set__onBeginDrag, with the result stored in _onDragOut instead.
			if (luaTypes != LuaTypes.LUA_TFUNCTION)
			{
				callback = (Action<UnityEngine.GameObject>)ToLua.CheckObject(L, 2, typeof(Action<UnityEngine.GameObject>));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				callback = (DelegateFactory.CreateDelegate(typeof(Action<UnityEngine.GameObject>), func) as Action<UnityEngine.GameObject>);
			}
			uIDragEventListener._onDragOut = callback;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _onDragOut on a nil value" : e.Message);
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
			UIDragEventListener uIDragEventListener = (UIDragEventListener)obj;
			// ToVarObject converts whatever Lua value is at index 2 into a C# object, so _param
			// places no type restriction on what is stored.
			object param = ToLua.ToVarObject(L, 2);
			uIDragEventListener._param = param;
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
			UIDragEventListener uIDragEventListener = (UIDragEventListener)obj;
			// Unlike _param, the event data is type-checked, so assigning a value of another type
			// raises a Lua error before the field changes.
			UnityEngine.EventSystems.PointerEventData pointEventData = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			uIDragEventListener._pointEventData = pointEventData;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index _pointEventData on a nil value" : e.Message);
		}
		return result;
	}
}
