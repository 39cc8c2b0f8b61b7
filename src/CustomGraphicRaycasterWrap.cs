/// <summary>
/// Exposes CustomGraphicRaycaster to Lua through the ToLua binding layer: Register declares the
/// class with GraphicRaycaster as its base and maps Lua names to the static callbacks below. Each
/// callback reads its arguments from the Lua stack at L, calls into the C# object or static field,
/// and returns how many values it pushed. Exceptions are caught and turned into Lua errors by
/// toluaL_exception instead of escaping. _camera is static, so a Lua read or write affects every
/// instance.
/// </summary>
public class CustomGraphicRaycasterWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(CustomGraphicRaycaster), typeof(UnityEngine.UI.GraphicRaycaster), null);
		L.RegFunction("Raycast", new LuaInterface.LuaCSFunction(CustomGraphicRaycasterWrap.Raycast));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(CustomGraphicRaycasterWrap.op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// _camera gets a getter and a setter, while eventCamera passes null for its setter and is
		// read-only from Lua.
		L.RegVar("_camera", new LuaInterface.LuaCSFunction(CustomGraphicRaycasterWrap.get__camera), new LuaInterface.LuaCSFunction(CustomGraphicRaycasterWrap.set__camera));
		L.RegVar("eventCamera", new LuaInterface.LuaCSFunction(CustomGraphicRaycasterWrap.get_eventCamera), null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Raycast(System.IntPtr L)
	{
		int result;
		try
		{
			// A colon-syntax Lua call puts the instance at index 1, so exactly three values are
			// required: self, the event data and the list that receives the hits.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			CustomGraphicRaycaster customGraphicRaycaster = (CustomGraphicRaycaster)LuaInterface.ToLua.CheckObject(L, 1, typeof(CustomGraphicRaycaster));
			UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
			System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult> resultAppendList = (System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>)LuaInterface.ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>));
			customGraphicRaycaster.Raycast(eventData, resultAppendList);
			// Hits are appended into the caller's list, so nothing is pushed and zero is returned.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check; a non-UnityEngine.Object makes the cast throw, and the
			// catch reports it.
			UnityEngine.Object lhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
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

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get__camera(System.IntPtr L)
	{
		int result;
		try
		{
			// No instance is read from the stack because the field is static.
			LuaInterface.ToLua.Push(L, CustomGraphicRaycaster._camera);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_eventCamera(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			CustomGraphicRaycaster customGraphicRaycaster = (CustomGraphicRaycaster)obj;
			UnityEngine.Camera eventCamera = customGraphicRaycaster.eventCamera;
			LuaInterface.ToLua.Push(L, eventCamera);
			result = 1;
		}
		catch (System.Exception e)
		{
			// A null obj means index 1 was nil, so a Lua-style indexing message replaces the
			// exception text.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index eventCamera on a nil value");
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set__camera(System.IntPtr L)
	{
		int result;
		try
		{
			// The new value sits at index 2; index 1 holds the indexed object, which is ignored
			// for a static field.
			UnityEngine.Camera camera = (UnityEngine.Camera)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Camera));
			CustomGraphicRaycaster._camera = camera;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
