/// <summary>
/// Exposes the plain C# class ParticleData to Lua: a New constructor, three instance methods, and
/// two fields. The fields are registered with RegVar, so Lua reads and assignments of particle and
/// startSize go through the get_ and set_ callbacks. The base type is System.Object and no __eq is
/// registered, so instances are pushed with PushObject.
/// </summary>
public class ParticleDataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(ParticleData), typeof(System.Object));
		L.RegFunction("ResetScale", ResetScale);
		L.RegFunction("SetScale", SetScale);
		L.RegFunction("SetSpd", SetSpd);
		// Lua creates instances with ParticleData.New(), which runs _CreateParticleData.
		L.RegFunction("New", _CreateParticleData);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("particle", get_particle, set_particle);
		L.RegVar("startSize", get_startSize, set_startSize);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateParticleData(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only the parameterless constructor is bound. A call such as ParticleData.New(1) has
			// count 1 and falls through to the error.
			if (count == 0)
			{
				ParticleData obj = new ParticleData();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ParticleData.New");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ResetScale(System.IntPtr L)
	{
		try
		{
			// Takes only the instance.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ParticleData obj = (ParticleData)LuaInterface.ToLua.CheckObject(L, 1, typeof(ParticleData));
			obj.ResetScale();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetScale(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ParticleData obj = (ParticleData)LuaInterface.ToLua.CheckObject(L, 1, typeof(ParticleData));
			// The scale value is narrowed from a Lua double to float.
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetScale(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSpd(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ParticleData obj = (ParticleData)LuaInterface.ToLua.CheckObject(L, 1, typeof(ParticleData));
			// The speed value is narrowed from a Lua double to float, as in SetScale.
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetSpd(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_particle(System.IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil receiver from other faults.
		// When index 1 is nil, the cast yields null and reading particle throws, which reports
		// "attempt to index particle on a nil value". A non-null receiver passes on the
		// exception's own message.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ParticleData obj = (ParticleData)o;
			UnityEngine.ParticleSystem ret = obj.particle;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index particle on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_startSize(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ParticleData obj = (ParticleData)o;
			System.Single ret = obj.startSize;
			// startSize is pushed as a Lua number.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index startSize on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_particle(System.IntPtr L)
	{
		object o = null;

		try
		{
			// The receiver is read without a type check, while the assigned value at index 2 must
			// be a ParticleSystem.
			o = LuaInterface.ToLua.ToObject(L, 1);
			ParticleData obj = (ParticleData)o;
			UnityEngine.ParticleSystem arg0 = (UnityEngine.ParticleSystem)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.ParticleSystem));
			obj.particle = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index particle on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_startSize(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ParticleData obj = (ParticleData)o;
			// The assigned value must be a number and is narrowed to float before being stored.
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.startSize = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index startSize on a nil value" : e.Message);
		}
	}
}
