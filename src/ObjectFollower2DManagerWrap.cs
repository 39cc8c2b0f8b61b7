/*
 * Exposes ObjectFollower2DManager to Lua through the ToLua binding layer. Register builds the Lua
 * class table and binds each Lua name to a static callback. Each callback reads its arguments from
 * the Lua stack by position, checks their count and types, and forwards them to the managed
 * method. It returns how many values it pushed back for Lua to receive. Any exception is caught
 * and turned into a Lua error by toluaL_exception, so it never unwinds through the native Lua call
 * frame.
 */
using System;
using LuaInterface;
using UnityEngine;

public class ObjectFollower2DManagerWrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar call until EndClass attaches to this class's table; naming
		// MonoBehaviour as the base lets Lua lookups fall through to inherited members.
		L.BeginClass(typeof(ObjectFollower2DManager), typeof(MonoBehaviour), null);
		L.RegFunction("Get", Get);
		L.RegFunction("AddObjectFollower", AddObjectFollower);
		L.RegFunction("RemoveObjectFollowerInfo", RemoveObjectFollowerInfo);
		L.RegFunction("UpdateItemWorldOffset", UpdateItemWorldOffset);
		L.RegFunction("UpdateItemUIOffset", UpdateItemUIOffset);
		L.RegFunction("SetItemVisible", SetItemVisible);
		L.RegFunction("SetItemTarget", SetItemTarget);
		// Equality goes through UnityEngine.Object's overloaded ==, so a destroyed Unity object
		// compares equal to null rather than only by reference.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so Lua reads and assignments of these names
		// run the accessor callbacks below.
		L.RegVar("OUT_SCREEN_OFFSET", get_OUT_SCREEN_OFFSET, set_OUT_SCREEN_OFFSET);
		L.RegVar("infoMap", get_infoMap, set_infoMap);
		L.RegVar("targetMissCallback", get_targetMissCallback, set_targetMissCallback);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Get(IntPtr L)
	{
		int result;
		try
		{
			// Exactly one argument, the GameObject, is expected, so Get is called with a dot, not
			// a colon.
			ToLua.CheckArgsCount(L, 1);
			GameObject go = (GameObject)ToLua.CheckUnityObject(L, 1, typeof(GameObject));
			ObjectFollower2DManager obj = ObjectFollower2DManager.Get(go);
			// Returning 1 tells Lua that one value, the manager or nil, was pushed as the call's
			// result.
			ToLua.Push(L, obj);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddObjectFollower(IntPtr L)
	{
		int result;
		try
		{
			// Four slots: the manager at slot 1 (supplied by Lua's colon syntax), then key,
			// follower and target.
			ToLua.CheckArgsCount(L, 4);
			ObjectFollower2DManager objectFollower2DManager = (ObjectFollower2DManager)ToLua.CheckObject(L, 1, typeof(ObjectFollower2DManager));
			// Lua numbers arrive as double and the cast truncates, so a key of 3.7 is stored as 3.
			uint key = (uint)LuaDLL.luaL_checknumber(L, 2);
			RectTransform follower = (RectTransform)ToLua.CheckUnityObject(L, 3, typeof(RectTransform));
			Transform target = (Transform)ToLua.CheckUnityObject(L, 4, typeof(Transform));
			objectFollower2DManager.AddObjectFollower(key, follower, target);
			// Zero results means the Lua call returns nothing.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int RemoveObjectFollowerInfo(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ObjectFollower2DManager objectFollower2DManager = (ObjectFollower2DManager)ToLua.CheckObject(L, 1, typeof(ObjectFollower2DManager));
			uint key = (uint)LuaDLL.luaL_checknumber(L, 2);
			objectFollower2DManager.RemoveObjectFollowerInfo(key);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateItemWorldOffset(IntPtr L)
	{
		int result;
		try
		{
			// Five slots: the manager, the key and the X, Y and Z offsets.
			ToLua.CheckArgsCount(L, 5);
			ObjectFollower2DManager objectFollower2DManager = (ObjectFollower2DManager)ToLua.CheckObject(L, 1, typeof(ObjectFollower2DManager));
			uint key = (uint)LuaDLL.luaL_checknumber(L, 2);
			float offsetX = (float)LuaDLL.luaL_checknumber(L, 3);
			float offsetY = (float)LuaDLL.luaL_checknumber(L, 4);
			float offsetZ = (float)LuaDLL.luaL_checknumber(L, 5);
			objectFollower2DManager.UpdateItemWorldOffset(key, offsetX, offsetY, offsetZ);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateItemUIOffset(IntPtr L)
	{
		int result;
		try
		{
			// Four slots: the manager, the key and the two UI-space offsets, with no Z component.
			ToLua.CheckArgsCount(L, 4);
			ObjectFollower2DManager objectFollower2DManager = (ObjectFollower2DManager)ToLua.CheckObject(L, 1, typeof(ObjectFollower2DManager));
			uint key = (uint)LuaDLL.luaL_checknumber(L, 2);
			float offsetX = (float)LuaDLL.luaL_checknumber(L, 3);
			float offsetY = (float)LuaDLL.luaL_checknumber(L, 4);
			objectFollower2DManager.UpdateItemUIOffset(key, offsetX, offsetY);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetItemVisible(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ObjectFollower2DManager objectFollower2DManager = (ObjectFollower2DManager)ToLua.CheckObject(L, 1, typeof(ObjectFollower2DManager));
			uint key = (uint)LuaDLL.luaL_checknumber(L, 2);
			bool visible = LuaDLL.luaL_checkboolean(L, 3);
			objectFollower2DManager.SetItemVisible(key, visible);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetItemTarget(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ObjectFollower2DManager objectFollower2DManager = (ObjectFollower2DManager)ToLua.CheckObject(L, 1, typeof(ObjectFollower2DManager));
			// The key is read and cast the same way as in AddObjectFollower, so Lua must pass the
			// same whole number to address the same follower.
			uint key = (uint)LuaDLL.luaL_checknumber(L, 2);
			Transform target = (Transform)ToLua.CheckUnityObject(L, 3, typeof(Transform));
			objectFollower2DManager.SetItemTarget(key, target);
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
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check; if either argument is not a UnityEngine.Object, the
			// cast throws and the error is reported to Lua.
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
	private static int get_OUT_SCREEN_OFFSET(IntPtr L)
	{
		int result;
		try
		{
			// OUT_SCREEN_OFFSET is static, so no instance is read from the stack.
			LuaDLL.lua_pushinteger(L, ObjectFollower2DManager.OUT_SCREEN_OFFSET);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_infoMap(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// ToObject does not reject nil. A nil receiver leaves obj null, the null cast
			// succeeds, and the field access throws. The catch then reports the "attempt to index"
			// message instead of the raw exception text.
			obj = ToLua.ToObject(L, 1);
			ObjectFollower2DManager objectFollower2DManager = (ObjectFollower2DManager)obj;
			System.Collections.Generic.Dictionary<uint, ObjectFollower2DInfo> o = objectFollower2DManager.infoMap;
			// Dictionary is a reference type, so Lua receives the manager's own map, and Lua-side
			// changes affect the managed entries.
			ToLua.PushObject(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index infoMap on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_targetMissCallback(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ObjectFollower2DManager objectFollower2DManager = (ObjectFollower2DManager)obj;
			Action<uint, bool> callback = objectFollower2DManager.targetMissCallback;
			// A null callback is pushed too, so Lua sees nil when nothing is assigned.
			ToLua.Push(L, callback);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index targetMissCallback on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OUT_SCREEN_OFFSET(IntPtr L)
	{
		int result;
		try
		{
			// On assignment, slot 1 holds the receiver and slot 2 the new value. The double is
			// truncated toward zero, so 12.9 becomes 12.
			int outScreenOffset = (int)LuaDLL.luaL_checknumber(L, 2);
			ObjectFollower2DManager.OUT_SCREEN_OFFSET = outScreenOffset;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_infoMap(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ObjectFollower2DManager objectFollower2DManager = (ObjectFollower2DManager)obj;
			// CheckObject requires slot 2 to hold this exact dictionary type, so a plain Lua table
			// raises an error here.
			System.Collections.Generic.Dictionary<uint, ObjectFollower2DInfo> infoMap = (System.Collections.Generic.Dictionary<uint, ObjectFollower2DInfo>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<uint, ObjectFollower2DInfo>));
			objectFollower2DManager.infoMap = infoMap;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index infoMap on a nil value" : e.Message);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_targetMissCallback(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ObjectFollower2DManager objectFollower2DManager = (ObjectFollower2DManager)obj;
			Action<uint, bool> targetMissCallback;
			// A raw Lua function is wrapped by DelegateFactory into a C# Action, so the manager
			// can invoke it like any delegate.
			if (LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TFUNCTION)
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				targetMissCallback = (DelegateFactory.CreateDelegate(typeof(Action<uint, bool>), func) as Action<uint, bool>);
			}
			else
			{
				// Any non-function value must already be an Action<uint, bool> object, or
				// CheckObject raises an error.
				targetMissCallback = (Action<uint, bool>)ToLua.CheckObject(L, 2, typeof(Action<uint, bool>));
			}
			// Plain assignment replaces any earlier callback instead of combining with it.
			objectFollower2DManager.targetMissCallback = targetMissCallback;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, (obj == null) ? "attempt to index targetMissCallback on a nil value" : e.Message);
		}
		return result;
	}
}
