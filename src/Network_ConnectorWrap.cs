/// <summary>
/// Exposes Network.Connector to Lua through ToLua, so Lua scripts can create connectors, call their
/// connection and messaging methods, and read or assign their fields. Register builds the Lua class
/// table, pointing each Lua name at one of the static callbacks below. Each callback reads its
/// arguments from the Lua stack, with the connector at index 1 as self. It then calls the matching
/// member and pushes any result back. Every callback converts a C# exception into a Lua error
/// through toluaL_exception, so failures surface in the calling Lua script instead of escaping into
/// native code.
/// </summary>
public class Network_ConnectorWrap
{
	/// <summary>
	/// No state is held: an instance does nothing, and all the work is done by the static members.
	/// </summary>
	public Network_ConnectorWrap()
	{
	}

	/// <summary>
	/// Must run against the LuaState before Lua code touches Network.Connector; until it does, none
	/// of these names exist on the Lua side.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Everything registered up to the EndClass call is attached to the class table opened
		// here, with object as its declared base type.
		L.BeginClass(typeof(Network.Connector), typeof(object), null);
		L.RegFunction("Connect", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.Connect));
		L.RegFunction("Close", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.Close));
		L.RegFunction("UpdateMsgs", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.UpdateMsgs));
		L.RegFunction("DirectReceive", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.DirectReceive));
		L.RegFunction("CheckNetOK", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.CheckNetOK));
		L.RegFunction("SendMsg", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.SendMsg));
		// Lua creates instances through Connector.New(), which maps to the constructor wrapper
		// rather than a method of the same name.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(Network_ConnectorWrap._CreateNetwork_Connector));
		// Gives Lua's tostring() a handler for wrapped connectors, using the shared ToLua
		// implementation.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Registered as a constant, so the value is copied into the Lua table once, at
		// registration time, rather than read from C# on each access.
		L.RegConstant("FlashSecureSize", Network.Connector.FlashSecureSize);
		// Each RegVar pairs a getter with a setter, so Lua field reads and assignments on a
		// connector route into the get_ and set_ callbacks below.
		L.RegVar("_connectStateFunc", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.get__connectStateFunc), new LuaInterface.LuaCSFunction(Network_ConnectorWrap.set__connectStateFunc));
		L.RegVar("OfflineCallback", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.get_OfflineCallback), new LuaInterface.LuaCSFunction(Network_ConnectorWrap.set_OfflineCallback));
		L.RegVar("_isCallbackConnectFailed", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.get__isCallbackConnectFailed), new LuaInterface.LuaCSFunction(Network_ConnectorWrap.set__isCallbackConnectFailed));
		L.RegVar("_dispatchCSFunc", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.get__dispatchCSFunc), new LuaInterface.LuaCSFunction(Network_ConnectorWrap.set__dispatchCSFunc));
		L.RegVar("_dispatchCFunc", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.get__dispatchCFunc), new LuaInterface.LuaCSFunction(Network_ConnectorWrap.set__dispatchCFunc));
		L.RegVar("State", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.get_State), new LuaInterface.LuaCSFunction(Network_ConnectorWrap.set_State));
		// Passing null as the setter leaves isConnected, isConnecting, IsSelfClose and
		// getException without any assignment path from Lua.
		L.RegVar("isConnected", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.get_isConnected), null);
		L.RegVar("isConnecting", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.get_isConnecting), null);
		L.RegVar("IsSelfClose", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.get_IsSelfClose), null);
		L.RegVar("getException", new LuaInterface.LuaCSFunction(Network_ConnectorWrap.get_getException), null);
		// Closes the class table opened by BeginClass; later registrations would not belong to
		// Network.Connector.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks each static method as a native callback target, which Mono's
	/// ahead-of-time compilation needs so Lua can call it through a function pointer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateNetwork_Connector(System.IntPtr L)
	{
		try
		{
			// lua_gettop returns the number of values on the stack, which here is the number of
			// arguments passed to New.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only the parameterless constructor is exposed; for example, Connector.New() yields
			// one connector, while Connector.New(1) is rejected.
			if (count == 0)
			{
				Network.Connector obj = new Network.Connector();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises the message as a Lua error, so its return value is never used
				// as a real result count.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Network.Connector.New");
			}
		}
		catch(System.Exception e)
		{
			// Turns any exception raised by the constructor into a Lua error carrying that
			// exception's details.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Connect(System.IntPtr L)
	{
		try
		{
			// Three stack slots are required: the connector (self, from a colon call) plus the
			// address and port, so conn:Connect(host) fails before Connect runs.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Network.Connector obj = (Network.Connector)LuaInterface.ToLua.CheckObject(L, 1, typeof(Network.Connector));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The Lua number arrives as a double, and the C# cast truncates toward zero, so a port
			// passed as 8080.9 reaches Connect as 8080.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.Connect(arg0,arg1);
			
			// Returning 0 tells Lua that no values were pushed, so the call evaluates to nothing.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Close(System.IntPtr L)
	{
		try
		{
			// Two slots are needed: self plus one boolean, which luaL_checkboolean validates
			// before Close is called.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Network.Connector obj = (Network.Connector)LuaInterface.ToLua.CheckObject(L, 1, typeof(Network.Connector));
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.Close(arg0);
			
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateMsgs(System.IntPtr L)
	{
		try
		{
			// UpdateMsgs takes only self; the return value of 0 means Lua gets nothing back.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Network.Connector obj = (Network.Connector)LuaInterface.ToLua.CheckObject(L, 1, typeof(Network.Connector));
			obj.UpdateMsgs();
			
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DirectReceive(System.IntPtr L)
	{
		try
		{
			// DirectReceive is also called with self only and pushes no results.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Network.Connector obj = (Network.Connector)LuaInterface.ToLua.CheckObject(L, 1, typeof(Network.Connector));
			obj.DirectReceive();
			
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CheckNetOK(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Network.Connector obj = (Network.Connector)LuaInterface.ToLua.CheckObject(L, 1, typeof(Network.Connector));
			// The bool result is pushed as a Lua boolean, and returning 1 makes it the call's
			// single return value.
			bool o = obj.CheckNetOK();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SendMsg(System.IntPtr L)
	{
		try
		{
			// Self plus the stream to send; CheckObject raises an error if slot 2 is not a
			// Network.SendStream.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Network.Connector obj = (Network.Connector)LuaInterface.ToLua.CheckObject(L, 1, typeof(Network.Connector));
			Network.SendStream arg0 = (Network.SendStream)LuaInterface.ToLua.CheckObject(L, 2, typeof(Network.SendStream));
			// SendMsg's success flag is handed back to Lua as a boolean.
			bool o = obj.SendMsg(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get__connectStateFunc(System.IntPtr L)
	{
		// Declared outside the try block so the catch can tell whether the object at index 1 was
		// nil.
		object o = null;

		try
		{
			// ToObject does not check the type, so a wrong type fails at the following cast, and
			// the catch then reports that exception's own message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			LuaInterface.LuaFunction ret = obj._connectStateFunc;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			// If slot 1 held nil, obj is null and reading the field throws; that exception is
			// replaced with the Lua-style message about indexing a nil value.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _connectStateFunc on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_OfflineCallback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			LuaInterface.LuaFunction ret = obj.OfflineCallback;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index OfflineCallback on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get__isCallbackConnectFailed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			// Boolean fields are pushed with lua_pushboolean, while LuaFunction fields go through
			// ToLua.Push so Lua receives the stored function.
			bool ret = obj._isCallbackConnectFailed;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _isCallbackConnectFailed on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get__dispatchCSFunc(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			LuaInterface.LuaFunction ret = obj._dispatchCSFunc;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _dispatchCSFunc on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get__dispatchCFunc(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			LuaInterface.LuaFunction ret = obj._dispatchCFunc;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _dispatchCFunc on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_State(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			// State is the nested ConnectState enum, pushed to Lua through the ToLua.Push overload
			// for that value.
			Network.Connector.ConnectState ret = obj.State;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index State on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isConnected(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			bool ret = obj.isConnected;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index isConnected on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isConnecting(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			bool ret = obj.isConnecting;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index isConnecting on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsSelfClose(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			bool ret = obj.IsSelfClose;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsSelfClose on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_getException(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			// The stored exception goes out through PushObject, so Lua receives the wrapped
			// exception object itself.
			System.Exception ret = obj.getException;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index getException on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set__connectStateFunc(System.IntPtr L)
	{
		object o = null;

		try
		{
			// All setters follow the same pattern: the target is at index 1 and the value to
			// assign is at index 2.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			// CheckLuaFunction validates that slot 2 is a function before the field is
			// overwritten, so the old callback remains if the check fails.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj._connectStateFunc = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _connectStateFunc on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_OfflineCallback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj.OfflineCallback = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index OfflineCallback on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set__isCallbackConnectFailed(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			// A non-boolean value raises an error here, and _isCallbackConnectFailed is left
			// unchanged.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj._isCallbackConnectFailed = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _isCallbackConnectFailed on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set__dispatchCSFunc(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj._dispatchCSFunc = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _dispatchCSFunc on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set__dispatchCFunc(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			obj._dispatchCFunc = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index _dispatchCFunc on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_State(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.Connector obj = (Network.Connector)o;
			// The new state must arrive as a ConnectState value; for example, a plain Lua number
			// fails CheckObject, and State is not modified.
			Network.Connector.ConnectState arg0 = (Network.Connector.ConnectState)LuaInterface.ToLua.CheckObject(L, 2, typeof(Network.Connector.ConnectState));
			obj.State = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			// The nil-target message matches the one used by get_State, so reads and writes on a
			// nil connector report the same way.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index State on a nil value" : e.Message);
		}
	}
}
