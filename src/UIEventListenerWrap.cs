/*
 * Exposes the UIEventListener component to Lua through the tolua binding layer. Register builds a
 * Lua class table whose functions and fields map onto the static callbacks below. Each callback
 * reads its arguments from the Lua stack at L, converts them to C# values, acts on a listener and
 * pushes any result back. It returns how many values it left for Lua: one for Get, the equality
 * check and every getter, zero for the event forwarders and every setter. Lua scripts call Get to
 * obtain a listener for a GameObject, then read or assign its handler delegates, timing numbers,
 * parameter object and pointer data as fields. Every callback catches all exceptions and turns
 * them into a Lua error through toluaL_exception, so Register has to run on a state before any of
 * these names resolve from Lua.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds only static callbacks and no state of its own, so all data lives in the listener instances
/// and in the Lua state passed to each call.
/// </summary>
public class UIEventListenerWrap
{
	/// <summary>
	/// The RegFunction and RegVar calls attach to the class opened by BeginClass, so they must stay
	/// between it and EndClass; a name added after EndClass would not land on the UIEventListener
	/// table.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Declares MonoBehaviour as the base type, so members not listed here are looked up on the
		// base class's Lua table rather than being missing.
		L.BeginClass(typeof(UIEventListener), typeof(UnityEngine.MonoBehaviour), null);
		// Get is registered as a plain function on the class table and takes a GameObject, not a
		// listener, so Lua calls it as UIEventListener.Get(go) rather than with colon syntax.
		L.RegFunction("Get", new LuaInterface.LuaCSFunction(UIEventListenerWrap.Get));
		// The five pointer functions take the listener as their first argument, so Lua can call
		// them with colon syntax, as in listener:OnPointerClick(data).
		L.RegFunction("OnPointerClick", new LuaInterface.LuaCSFunction(UIEventListenerWrap.OnPointerClick));
		L.RegFunction("OnPointerExit", new LuaInterface.LuaCSFunction(UIEventListenerWrap.OnPointerExit));
		L.RegFunction("OnPointerEnter", new LuaInterface.LuaCSFunction(UIEventListenerWrap.OnPointerEnter));
		L.RegFunction("OnPointerDown", new LuaInterface.LuaCSFunction(UIEventListenerWrap.OnPointerDown));
		L.RegFunction("OnPointerUp", new LuaInterface.LuaCSFunction(UIEventListenerWrap.OnPointerUp));
		// __eq is the Lua equality metamethod, so comparing two of these userdata with == in Lua
		// runs op_Equality instead of a plain identity check on the userdata.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(UIEventListenerWrap.op_Equality));
		// __tostring reuses the library's shared converter, so tostring(listener) in Lua gives the
		// object's ToString text without a wrapper of its own.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter under one field name: reading listener._onClick
		// in Lua calls get__onClick and assigning it calls set__onClick. The Lua names match the
		// C# field names exactly.
		L.RegVar("_onClick", new LuaInterface.LuaCSFunction(UIEventListenerWrap.get__onClick), new LuaInterface.LuaCSFunction(UIEventListenerWrap.set__onClick));
		L.RegVar("_onDown", new LuaInterface.LuaCSFunction(UIEventListenerWrap.get__onDown), new LuaInterface.LuaCSFunction(UIEventListenerWrap.set__onDown));
		L.RegVar("_onUp", new LuaInterface.LuaCSFunction(UIEventListenerWrap.get__onUp), new LuaInterface.LuaCSFunction(UIEventListenerWrap.set__onUp));
		L.RegVar("_onEnter", new LuaInterface.LuaCSFunction(UIEventListenerWrap.get__onEnter), new LuaInterface.LuaCSFunction(UIEventListenerWrap.set__onEnter));
		L.RegVar("_onExit", new LuaInterface.LuaCSFunction(UIEventListenerWrap.get__onExit), new LuaInterface.LuaCSFunction(UIEventListenerWrap.set__onExit));
		L.RegVar("_onDoubleClick", new LuaInterface.LuaCSFunction(UIEventListenerWrap.get__onDoubleClick), new LuaInterface.LuaCSFunction(UIEventListenerWrap.set__onDoubleClick));
		L.RegVar("_onDownRepeat", new LuaInterface.LuaCSFunction(UIEventListenerWrap.get__onDownRepeat), new LuaInterface.LuaCSFunction(UIEventListenerWrap.set__onDownRepeat));
		L.RegVar("_onLongPress", new LuaInterface.LuaCSFunction(UIEventListenerWrap.get__onLongPress), new LuaInterface.LuaCSFunction(UIEventListenerWrap.set__onLongPress));
		// _playSound uses a parameterless Action, unlike the seven GameObject handlers registered
		// above it.
		L.RegVar("_playSound", new LuaInterface.LuaCSFunction(UIEventListenerWrap.get__playSound), new LuaInterface.LuaCSFunction(UIEventListenerWrap.set__playSound));
		// _interval and _doubleClickDelay are float fields that Lua sees as ordinary numbers.
		L.RegVar("_interval", new LuaInterface.LuaCSFunction(UIEventListenerWrap.get__interval), new LuaInterface.LuaCSFunction(UIEventListenerWrap.set__interval));
		L.RegVar("_doubleClickDelay", new LuaInterface.LuaCSFunction(UIEventListenerWrap.get__doubleClickDelay), new LuaInterface.LuaCSFunction(UIEventListenerWrap.set__doubleClickDelay));
		// _param carries any value at all, while _pointEventData holds only a PointerEventData.
		L.RegVar("_param", new LuaInterface.LuaCSFunction(UIEventListenerWrap.get__param), new LuaInterface.LuaCSFunction(UIEventListenerWrap.set__param));
		L.RegVar("_pointEventData", new LuaInterface.LuaCSFunction(UIEventListenerWrap.get__pointEventData), new LuaInterface.LuaCSFunction(UIEventListenerWrap.set__pointEventData));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a native callback of the LuaCSFunction type, which
	/// ahead-of-time compiled builds need before a static method can be handed to the Lua runtime.
	/// Every callback in this class carries it. Get turns a GameObject argument into the listener
	/// returned by UIEventListener.Get and pushes it as the single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Get(System.IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument is allowed; a call such as Get(go, extra) fails here before any
			// conversion is tried.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckUnityObject rejects a value at position 1 that is not a GameObject, so a
			// listener or a number passed by mistake is stopped here.
			UnityEngine.GameObject gameObject = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			// The listener comes straight from UIEventListener.Get; this wrapper does no lookup or
			// caching of its own.
			UIEventListener uIEventListener = UIEventListener.Get(gameObject);
			LuaInterface.ToLua.Push(L, uIEventListener);
			result = 1;
		}
		catch (System.Exception e)
		{
			// Unlike the field accessors further down, no custom message is supplied here.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Lets Lua drive the listener's click handling by hand, with the listener at index 1 and a
	/// PointerEventData at index 2; the four forwarders after it follow the same steps.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerClick(System.IntPtr L)
	{
		int result;
		try
		{
			// Two arguments are required, so calling listener:OnPointerClick() with no event data
			// fails here rather than passing null on.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIEventListener uIEventListener = (UIEventListener)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIEventListener));
			// The event data must really be a PointerEventData; another object at index 2 is
			// reported as a Lua argument error.
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			uIEventListener.OnPointerClick(eventData);
			// Nothing is pushed, so Lua receives no return values from this call.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards a pointer-exit event from Lua to the listener, with the same two checked arguments
	/// as OnPointerClick.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerExit(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIEventListener uIEventListener = (UIEventListener)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIEventListener));
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			// The listener's own exit handling runs synchronously inside this call, so any
			// exception it throws is caught below and reported to Lua.
			uIEventListener.OnPointerExit(eventData);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards a pointer-enter event, again taking the listener and then the event data.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerEnter(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIEventListener uIEventListener = (UIEventListener)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIEventListener));
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			uIEventListener.OnPointerEnter(eventData);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards a pointer-down event in the same way; nothing is pushed back to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerDown(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIEventListener uIEventListener = (UIEventListener)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIEventListener));
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			uIEventListener.OnPointerDown(eventData);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Forwards a pointer-up event, the last of the five forwarders.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnPointerUp(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UIEventListener uIEventListener = (UIEventListener)LuaInterface.ToLua.CheckObject(L, 1, typeof(UIEventListener));
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			uIEventListener.OnPointerUp(eventData);
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Compares the two operands as UnityEngine.Object values and pushes a boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so an operand that is not a UnityEngine.Object fails at
			// this cast and is reported as a Lua error.
			UnityEngine.Object lhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==, so a destroyed object compares equal
			// to null. Two handles to the same listener give true, and two different listeners
			// give false.
			bool b = lhs == rhs;
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Reads the click handler from the listener at index 1 and pushes it. Every getter below
	/// follows the same steps and differs only in the field it reads and in how the value is
	/// pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__onClick(System.IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil target from other failures.
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// If index 1 was nil, o is null and this cast still succeeds; the
			// NullReferenceException comes from the field read on the next line.
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> onClick = uIEventListener._onClick;
			// A handler that has never been set is pushed as whatever Push makes of a null
			// delegate.
			LuaInterface.ToLua.Push(L, onClick);
			result = 1;
		}
		catch (System.Exception e)
		{
			// A null o gives the nil-index message naming the field. A target of the wrong type,
			// for example a GameObject, fails at the cast and reports the cast exception's own
			// message instead.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onClick on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Pushes the down handler; the steps match get__onClick.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__onDown(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> onDown = uIEventListener._onDown;
			LuaInterface.ToLua.Push(L, onDown);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onDown on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Pushes the up handler; the steps match get__onClick.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__onUp(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> onUp = uIEventListener._onUp;
			LuaInterface.ToLua.Push(L, onUp);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onUp on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Pushes the enter handler; the steps match get__onClick.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__onEnter(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> onEnter = uIEventListener._onEnter;
			LuaInterface.ToLua.Push(L, onEnter);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onEnter on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Pushes the exit handler; the steps match get__onClick.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__onExit(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> onExit = uIEventListener._onExit;
			LuaInterface.ToLua.Push(L, onExit);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onExit on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Pushes the double-click handler; the steps match get__onClick.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__onDoubleClick(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> onDoubleClick = uIEventListener._onDoubleClick;
			LuaInterface.ToLua.Push(L, onDoubleClick);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onDoubleClick on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Pushes the repeated-down handler; the steps match get__onClick.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__onDownRepeat(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> onDownRepeat = uIEventListener._onDownRepeat;
			LuaInterface.ToLua.Push(L, onDownRepeat);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onDownRepeat on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Pushes the long-press handler; the steps match get__onClick.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__onLongPress(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> onLongPress = uIEventListener._onLongPress;
			LuaInterface.ToLua.Push(L, onLongPress);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onLongPress on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__playSound(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			// The field holds a parameterless Action, so the value pushed has a different delegate
			// type from the GameObject handlers.
			System.Action playSound = uIEventListener._playSound;
			LuaInterface.ToLua.Push(L, playSound);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _playSound on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__interval(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			// The float is widened exactly to a Lua number. A value set as 0.1 from Lua therefore
			// reads back as the float nearest 0.1 (about 0.10000000149), not as 0.1 itself.
			float _interval = uIEventListener._interval;
			LuaInterface.LuaDLL.lua_pushnumber(L, _interval);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _interval on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__doubleClickDelay(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			// Same widening as _interval: 0.25 set from Lua reads back as exactly 0.25, because it
			// is representable as a float.
			float _doubleClickDelay = uIEventListener._doubleClickDelay;
			LuaInterface.LuaDLL.lua_pushnumber(L, _doubleClickDelay);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _doubleClickDelay on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__param(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			// _param goes through the general Push overload for object, so its Lua form depends on
			// the runtime type of whatever was stored.
			object _param = uIEventListener._param;
			LuaInterface.ToLua.Push(L, _param);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _param on a nil value" : e.Message);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__pointEventData(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			UnityEngine.EventSystems.PointerEventData _pointEventData = uIEventListener._pointEventData;
			// PushObject is used here rather than Push, so the PointerEventData reaches Lua as a
			// wrapped object.
			LuaInterface.ToLua.PushObject(L, _pointEventData);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _pointEventData on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Assigns the click handler from the value at index 2. A Lua function is wrapped into a new
	/// delegate, and anything else must already be a delegate of the matching type. The handler
	/// setters after this one follow the same steps.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__onClick(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			// value starts as null and is overwritten by one of the two branches below.
			System.Action<UnityEngine.GameObject> value = null;
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			// A C# delegate previously read through a getter arrives as userdata rather than a
			// function, so it takes the CheckObject branch and is stored as is.
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				// CheckObject reports a value of another type, such as a number or a table, as a
				// Lua argument error for index 2.
				value = (System.Action<UnityEngine.GameObject>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.GameObject>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				// DelegateFactory builds an Action that calls the Lua function when invoked.
				// Because of the as cast, a result of another type becomes null instead of
				// throwing.
				value = (DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.GameObject>), func) as System.Action<UnityEngine.GameObject>);
			}
			// Plain assignment replaces whatever handler was stored before rather than adding to
			// it.
			uIEventListener._onClick = value;
			result = 0;
		}
		catch (System.Exception e)
		{
			// A nil target is reported with the field name, the same way the getters report it.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onClick on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Sets the down handler by the same function-or-delegate rule as set__onClick.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__onDown(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> value = null;
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				value = (System.Action<UnityEngine.GameObject>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.GameObject>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				value = (DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.GameObject>), func) as System.Action<UnityEngine.GameObject>);
			}
			// Replaces the previous down handler.
			uIEventListener._onDown = value;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onDown on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Sets the up handler by the same function-or-delegate rule.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__onUp(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> value = null;
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				value = (System.Action<UnityEngine.GameObject>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.GameObject>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				value = (DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.GameObject>), func) as System.Action<UnityEngine.GameObject>);
			}
			// Replaces the previous up handler.
			uIEventListener._onUp = value;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onUp on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Sets the enter handler by the same function-or-delegate rule.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__onEnter(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> value = null;
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				value = (System.Action<UnityEngine.GameObject>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.GameObject>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				value = (DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.GameObject>), func) as System.Action<UnityEngine.GameObject>);
			}
			// Replaces the previous enter handler.
			uIEventListener._onEnter = value;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onEnter on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Sets the exit handler by the same function-or-delegate rule.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__onExit(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> value = null;
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				value = (System.Action<UnityEngine.GameObject>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.GameObject>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				value = (DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.GameObject>), func) as System.Action<UnityEngine.GameObject>);
			}
			// Replaces the previous exit handler.
			uIEventListener._onExit = value;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onExit on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Sets the double-click handler by the same function-or-delegate rule.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__onDoubleClick(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> value = null;
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				value = (System.Action<UnityEngine.GameObject>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.GameObject>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				value = (DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.GameObject>), func) as System.Action<UnityEngine.GameObject>);
			}
			// Replaces the previous double-click handler.
			uIEventListener._onDoubleClick = value;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onDoubleClick on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Sets the repeated-down handler by the same function-or-delegate rule.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__onDownRepeat(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> value = null;
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				value = (System.Action<UnityEngine.GameObject>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.GameObject>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				value = (DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.GameObject>), func) as System.Action<UnityEngine.GameObject>);
			}
			// Replaces the previous repeated-down handler.
			uIEventListener._onDownRepeat = value;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onDownRepeat on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Sets the long-press handler by the same function-or-delegate rule.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__onLongPress(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action<UnityEngine.GameObject> value = null;
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				value = (System.Action<UnityEngine.GameObject>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<UnityEngine.GameObject>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				value = (DelegateFactory.CreateDelegate(typeof(System.Action<UnityEngine.GameObject>), func) as System.Action<UnityEngine.GameObject>);
			}
			// Replaces the previous long-press handler.
			uIEventListener._onLongPress = value;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _onLongPress on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Same steps as the handler setters, but with the parameterless Action type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__playSound(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			System.Action value = null;
			LuaInterface.LuaTypes luaTypes = LuaInterface.LuaDLL.lua_type(L, 2);
			if (luaTypes != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				value = (System.Action)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				// The wrapper is built for Action, so the Lua function it calls is given no
				// arguments.
				value = (DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action);
			}
			uIEventListener._playSound = value;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _playSound on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Stores a number from index 2 into _interval.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__interval(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			// luaL_checknumber raises a Lua error unless the value converts to a number, and the
			// double it returns is narrowed to float. For example, 0.25 stays exactly 0.25, while
			// 0.1 becomes the nearest float. No range check is made, so zero or a negative value
			// is stored unchanged.
			float interval = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uIEventListener._interval = interval;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _interval on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Stores a number from index 2 into _doubleClickDelay.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__doubleClickDelay(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			// The number is narrowed to float the same way as _interval and is likewise stored
			// without any range check.
			float doubleClickDelay = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uIEventListener._doubleClickDelay = doubleClickDelay;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _doubleClickDelay on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Stores any Lua value from index 2 into _param.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__param(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			// ToVarObject converts whatever Lua value sits at index 2 into an object with no type
			// check, so strings, numbers, tables and userdata are all accepted.
			object param = LuaInterface.ToLua.ToVarObject(L, 2);
			uIEventListener._param = param;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _param on a nil value" : e.Message);
		}
		return result;
	}

	/// <summary>
	/// Stores the event data at index 2 into _pointEventData.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__pointEventData(System.IntPtr L)
	{
		object o = null;
		int result;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UIEventListener uIEventListener = (UIEventListener)o;
			// Only a PointerEventData is accepted here; CheckObject turns a value of another type
			// into a Lua argument error before the field is touched.
			UnityEngine.EventSystems.PointerEventData pointEventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			uIEventListener._pointEventData = pointEventData;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (o == null) ? "attempt to index _pointEventData on a nil value" : e.Message);
		}
		return result;
	}
}
