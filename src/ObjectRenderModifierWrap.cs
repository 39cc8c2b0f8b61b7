/// <summary>
/// Exposes the ObjectRenderModifier component to Lua scripts through tolua. Register builds a Lua
/// class table whose base is the MonoBehaviour binding, and maps each Lua name to one of the static
/// callbacks below. Each callback reads its arguments from the Lua stack behind the IntPtr, with
/// the instance at index 1 for instance methods. It then forwards the call to the C# member, pushes
/// any result, and returns how many values it pushed. Any exception thrown inside a callback is
/// handed to toluaL_exception, which raises it as a Lua error rather than letting it cross the
/// native boundary.
/// </summary>
public class ObjectRenderModifierWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass and EndClass bracket the registrations, so every RegFunction call must sit
		// between them. Passing MonoBehaviour as the base type makes the Lua class inherit from
		// that binding.
		L.BeginClass(typeof(ObjectRenderModifier), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Get", Get);
		L.RegFunction("SetAlpha", SetAlpha);
		L.RegFunction("SetMatsFloat", SetMatsFloat);
		L.RegFunction("SetMatsInt", SetMatsInt);
		L.RegFunction("SetMatsColor", SetMatsColor);
		L.RegFunction("SetLayer", SetLayer);
		L.RegFunction("UpdateRenderers", UpdateRenderers);
		L.RegFunction("AddRenderers", AddRenderers);
		L.RegFunction("RemoveRenderers", RemoveRenderers);
		L.RegFunction("Dispose", Dispose);
		// The __eq metamethod makes Lua's == on two wrapped instances run op_Equality. The
		// __tostring metamethod reuses tolua's generic formatter.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// Static factory called with dot syntax, so its single GameObject argument is at index 1.
	/// CheckUnityObject raises a Lua error for anything else, and the component found is pushed as
	/// the one return value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Get(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
			ObjectRenderModifier o = ObjectRenderModifier.Get(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Expects the instance plus one number. luaL_checknumber raises a Lua error on a non-number,
	/// and the Lua double is narrowed to float.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetAlpha(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ObjectRenderModifier obj = (ObjectRenderModifier)LuaInterface.ToLua.CheckObject(L, 1, typeof(ObjectRenderModifier));
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetAlpha(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The first number is cast to int, which truncates toward zero, so a Lua 2.9 arrives as 2. The
	/// second number stays a float.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetMatsFloat(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ObjectRenderModifier obj = (ObjectRenderModifier)LuaInterface.ToLua.CheckObject(L, 1, typeof(ObjectRenderModifier));
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.SetMatsFloat(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Both numbers are truncated to int, so for example 3.7 and -1.5 arrive as 3 and -1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetMatsInt(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ObjectRenderModifier obj = (ObjectRenderModifier)LuaInterface.ToLua.CheckObject(L, 1, typeof(ObjectRenderModifier));
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.SetMatsInt(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Picks a C# overload by stack size, which counts the instance. obj:SetMatsColor(id, a, b, c)
	/// gives a count of 5, and one more float gives 6.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetMatsColor(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// CheckTypes validates every slot before anything is read. That is why this branch can
			// use the unchecked ToObject and lua_tonumber.
			if (count == 5 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(ObjectRenderModifier), typeof(int), typeof(float), typeof(float), typeof(float)))
			{
				ObjectRenderModifier obj = (ObjectRenderModifier)LuaInterface.ToLua.ToObject(L, 1);
				System.Int32 arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				System.Single arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				System.Single arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				System.Single arg3 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				obj.SetMatsColor(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 6 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(ObjectRenderModifier), typeof(int), typeof(float), typeof(float), typeof(float), typeof(float)))
			{
				ObjectRenderModifier obj = (ObjectRenderModifier)LuaInterface.ToLua.ToObject(L, 1);
				System.Int32 arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				System.Single arg1 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				System.Single arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				System.Single arg3 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				System.Single arg4 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 6);
				obj.SetMatsColor(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}

			// Reached for any other argument count or for mismatched types, and raises a Lua error
			// naming the method.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: ObjectRenderModifier.SetMatsColor");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The layer number is truncated to int before it is forwarded.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetLayer(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ObjectRenderModifier obj = (ObjectRenderModifier)LuaInterface.ToLua.CheckObject(L, 1, typeof(ObjectRenderModifier));
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetLayer(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes only the instance, so any extra argument fails CheckArgsCount.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateRenderers(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ObjectRenderModifier obj = (ObjectRenderModifier)LuaInterface.ToLua.CheckObject(L, 1, typeof(ObjectRenderModifier));
			obj.UpdateRenderers();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The second argument must be a GameObject, otherwise CheckUnityObject raises a Lua error
	/// before AddRenderers runs.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddRenderers(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ObjectRenderModifier obj = (ObjectRenderModifier)LuaInterface.ToLua.CheckObject(L, 1, typeof(ObjectRenderModifier));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.AddRenderers(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same checks as AddRenderers, with the GameObject at index 2 forwarded to RemoveRenderers.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveRenderers(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ObjectRenderModifier obj = (ObjectRenderModifier)LuaInterface.ToLua.CheckObject(L, 1, typeof(ObjectRenderModifier));
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			obj.RemoveRenderers(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes only the instance and returns nothing to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Dispose(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ObjectRenderModifier obj = (ObjectRenderModifier)LuaInterface.ToLua.CheckObject(L, 1, typeof(ObjectRenderModifier));
			obj.Dispose();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Uses ToObject rather than CheckObject, so a nil operand becomes null instead of raising an
	/// error. The comparison uses UnityEngine.Object's == overload, under which a destroyed object
	/// compares equal to null. The result is pushed as a single boolean.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
