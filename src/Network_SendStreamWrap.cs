/*
 * Exposes Network.SendStream to Lua through ToLua. Register maps Lua names to static callbacks.
 * Each callback reads its arguments from the Lua stack at L, calls the matching SendStream member,
 * pushes any result and returns how many values it pushed. Exceptions are caught and passed to
 * toluaL_exception, so failures surface as Lua errors instead of escaping into native code.
 */
using System;

public class Network_SendStreamWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call between BeginClass and EndClass attaches to this
		// class, so EndClass must come last.
		L.BeginClass(typeof(Network.SendStream), typeof(System.IO.MemoryStream), null);
		L.RegFunction("Init", new LuaInterface.LuaCSFunction(Init));
		L.RegFunction("Dispose", new LuaInterface.LuaCSFunction(Dispose));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateNetwork_SendStream));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// MsgId acts as a property: reading s.MsgId in Lua calls get_MsgId, and assigning to it
		// calls set_MsgId.
		L.RegVar("MsgId", new LuaInterface.LuaCSFunction(get_MsgId), new LuaInterface.LuaCSFunction(set_MsgId));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateNetwork_SendStream(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only the one-argument form is accepted. New(64) passes 64 to the constructor, while
			// New() or New(1, 2) raises a Lua error.
			if (count == 1)
			{
				// Lua numbers are doubles, and this cast truncates them, so 3.7 becomes 3.
				Int32 arg0 = (Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				Network.SendStream obj = new Network.SendStream(arg0);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Network.SendStream.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		try
		{
			// The stream itself is the only argument, so Lua calls this as s:Init().
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Network.SendStream obj = (Network.SendStream)LuaInterface.ToLua.CheckObject(L, 1, typeof(Network.SendStream));
			obj.Init();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Dispose(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Network.SendStream obj = (Network.SendStream)LuaInterface.ToLua.CheckObject(L, 1, typeof(Network.SendStream));
			obj.Dispose();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_MsgId(System.IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does no type check, so a wrong type fails at the cast below and reports the
			// exception message. Only a nil receiver gets the index-on-nil message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.SendStream obj = (Network.SendStream)o;
			UInt32 ret = obj.MsgId;
			// Every UInt32 value fits exactly in a Lua double.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MsgId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_MsgId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Network.SendStream obj = (Network.SendStream)o;
			// Slot 1 holds the stream and slot 2 holds the assigned value.
			UInt32 arg0 = (UInt32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.MsgId = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MsgId on a nil value" : e.Message);
		}
	}
}
