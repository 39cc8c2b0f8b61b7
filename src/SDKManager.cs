/*
 * Bridges game code, including Lua, to Android Java. Setup runs once: it creates a persistent
 * GameObject carrying SDKHandler, caches the current Unity activity and a static helper class,
 * then asks the helper to initialise the SDK. Call and CallFun invoke instance methods on the
 * activity, while CallSpecial and CallSpecialFun invoke static methods on the helper. All four
 * unpack a lone LuaTable argument into a plain array. The Process methods turn string messages
 * into the static state that the readiness properties read.
 */
using UnityEngine;
using System;


public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// Matches the signature of AndroidJavaObject.Call, so _call can hold the activity's bound Call
    /// method.
    /// </summary>
    private delegate void AndroidCall(string funName, params object[] args);

    /// <summary>
    /// Callers pass these as a plain int returnType; any value other than 1, 2 or 3 makes CallFun
    /// and CallSpecialFun return null.
    /// </summary>
    enum ReturnType
    {
        Int = 1,
        Float = 2,
        String = 3
    }

    /// <summary>
    /// ProcessVersionUpdate casts a parsed integer straight to this enum, so member order fixes the
    /// codes: NotChecked is 0, ForceUpdate 1, NormalUpdate 2, up to NetError 7.
    /// </summary>
    enum VersionEnum
    {
        NotChecked,
        ForceUpdate,
        NormalUpdate,
        NoUpdate,
        NoSDCard,
        CheckError,
        UpdateError,
        NetError,
	}

	const string Func_initSDK = "initSDK";
	const string Func_checkUpdate = "checkUpdate";

	private static AndroidCall _call = null;
	private static AndroidJavaObject _jo = null;
	private static AndroidJavaObject _joSpecial = null;

	/// <summary>
	/// Stays NotChecked until ProcessVersionUpdate stores a result.
	/// </summary>
	static VersionEnum _versionUpdateResult = VersionEnum.NotChecked;

	static readonly object[] EMPTY_ARGS = new object[0];

    public static Action<string, string, string> onProcessEvent;

	public static string platformID
	{
		get;
		private set;
	}
	public static string platformName
	{
		get;
		private set;
	}

	private static bool _enableSDK = false;
	
	//sdk是否初始化完成
	private static bool _isSDKDone = false;
	//是否已经初始化过了
	private static bool _hasInit = false;
	
	
	// flag to indicate whether SDK is ready
	public static bool isSDKDone
	{
		// When the SDK is disabled, this reports ready so callers never wait on it.
		get {return _enableSDK ? _isSDKDone : true;}
		private set { _isSDKDone = value;}
	}
	
	public static bool versionUpdateDone
	{
		// For example, after ProcessVersionUpdate("3") the result is NoUpdate, which is not
		// NotChecked, so this returns true.
		get {return _enableSDK ? _versionUpdateResult != VersionEnum.NotChecked : true;}
	}
	
	public static int versionUpdateResult
	{
		get {return (int)_versionUpdateResult;}
	}
	
	public static bool needUpdateVersion
	{
		get {return _versionUpdateResult == VersionEnum.ForceUpdate || _versionUpdateResult == VersionEnum.NormalUpdate;}
	}
	/** 初始化SDK管理器
	*/
	public static void Setup(bool enableSDK, bool debugSDK)
	{
		// A second Setup returns at once, so the enableSDK value from the first call stays in
		// force.
		if(_hasInit) return ;
		_enableSDK = enableSDK;
		_hasInit = true;

		var sdkGO = new GameObject("sdkManager");
		DontDestroyOnLoad(sdkGO);
		var sdkhandler = sdkGO.AddComponent<SDKHandler>();

	    var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	    _jo = up.GetStatic<AndroidJavaObject>("currentActivity");
	    // Binds the activity's Call method; Call routes every activity call through this delegate.
	    _call = _jo.Call;
	    _joSpecial = new AndroidJavaClass("com.game.sdk.SpecialSdkTool");

		// The Java side receives the two flags as the strings "true" and "false".
		string strTrue = "true", strFalse = "false";

		CallSpecial(Func_initSDK, enableSDK ? strTrue : strFalse, debugSDK ? strTrue : strFalse);
	}

	/// <summary>
	/// call android no return
	/// with lua support
	/// </summary>
	/// <param name="funName">Fun name.</param>
	/// <param name="args">Arguments.</param>
	public static string Call(string funName, params object[] args)
	{
		// Normalises arguments: null or a single null becomes no arguments, and a single LuaTable
		// becomes its elements. For example, a Lua table {1, 2} arrives as args {1, 2}; two or
		// more arguments pass through unchanged.
		if (args == null)
			args = EMPTY_ARGS;
		else if (args.Length == 1)
		{
			if (args[0] == null)
				args = EMPTY_ARGS;
			else if (args[0] is LuaInterface.LuaTable)
				args = (args[0] as LuaInterface.LuaTable).ToArray();
		}
		// Before Setup the delegate is null, so the call does nothing; the return value is always
		// empty.
		if (_call != null)
			_call(funName, args);

		return string.Empty;
	}

	/// <summary>
	/// call android function need return value
	/// with lua support
	/// </summary>
	/// <returns>The fun.</returns>
	/// <param name="returnType">Return type. 1: int, 2: float, 3: string</param>
	/// <param name="funName">Fun name.</param>
	/// <param name="args">Arguments.</param>
	public static object CallFun(int returnType, string funName, params object[] args)
	{
		object result = null;

		if (args == null)
			args = EMPTY_ARGS;
		else if (args.Length == 1)
		{
			if (args[0] == null)
				args = EMPTY_ARGS;
			else if (args[0] is LuaInterface.LuaTable)
				args = (args[0] as LuaInterface.LuaTable).ToArray();
		}

		// Unmatched codes leave result null.
		ReturnType rt = (ReturnType)returnType;

		if (rt == ReturnType.Int)
		{
			result = _jo.Call<int>(funName, args);
		}
		else if (rt == ReturnType.Float)
		{
			result = _jo.Call<float>(funName, args);
		}
		else if (rt == ReturnType.String)
		{
			result = _jo.Call<string>(funName, args);
		}

		return result;
	}

	/// <summary>
	/// unity call special sdk（/Assets/Plugins/Android/jniLibs/*.jar）
	/// </summary>
	public static string CallSpecial(string funName, params object[] args)
	{
		if (args == null)
			args = EMPTY_ARGS;
		else if (args.Length == 1)
		{
			if (args[0] == null)
				args = EMPTY_ARGS;
			else if (args[0] is LuaInterface.LuaTable)
				args = (args[0] as LuaInterface.LuaTable).ToArray();
		}

		// Before Setup the helper is null, so nothing is invoked.
		if (_joSpecial != null)
			_joSpecial.CallStatic(funName, args);

		return string.Empty;
	}

	/// <summary>
	/// unity call special sdk
	/// </summary>
	public static object CallSpecialFun(int returnType, string funName, params object[] args)
	{
		object result = null;

		if (args == null)
			args = EMPTY_ARGS;
		else if (args.Length == 1)
		{
			if (args[0] == null)
				args = EMPTY_ARGS;
			else if (args[0] is LuaInterface.LuaTable)
				args = (args[0] as LuaInterface.LuaTable).ToArray();
		}

		ReturnType rt = (ReturnType)returnType;

		if (rt == ReturnType.Int)
		{
			result = _joSpecial.CallStatic<int>(funName, args);
		}
		else if (rt == ReturnType.Float)
		{
			result = _joSpecial.CallStatic<float>(funName, args);
		}
		else if (rt == ReturnType.String)
		{
			result = _joSpecial.CallStatic<string>(funName, args);
		}

		return result;
	}

	/** 
	* 初始化SDK
	*/
	public static void InitSDK()
	{
		Call(Func_initSDK);
	}

	static public void ProcessSDKDone(string msg)
	{
		// Expects "id&name"; for example, "12&Demo" gives platformID "12" and platformName "Demo".
		string [] args = msg.Split('&');
		platformID = args[0];
		platformName = args[1];

		isSDKDone = true;
	}

	static public void ProcessSDKError(string msg)
	{
		isSDKDone = false;
	}

	/// <summary>
	/// 检查游戏更新
	/// </summary>
	public static void CheckUpdate()
	{
		Call(Func_checkUpdate);
	}

	public static void ProcessVersionUpdate(string msg)
	{
		int r = 0;
		// If parsing fails, r stays 0, which maps to NotChecked, so versionUpdateDone stays false.
		// "1" maps to ForceUpdate.
		int.TryParse(msg, out r);
		_versionUpdateResult = (VersionEnum)r;
	}

	public static bool IsSupportMethod(string functionName)
	{
		return SDKHandler.IsSupportMethod(functionName);
	}
}
