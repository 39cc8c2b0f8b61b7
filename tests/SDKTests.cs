/*
 * Exercises SDKManager against a fake Java layer. Each test first calls Setup, which resets the
 * engine loop, the registered Java handlers and SDKManager's static state. Setup then registers
 * handlers that record every Java call into _calls as "method(arg,arg)". SDK replies arrive either
 * through SendMessage to the "sdkManager" object or through SDKManager's static methods. The tests
 * then check the static flags, the recorded calls and the values the typed calls return.
 */
using System.Collections.Generic;
using System.Reflection;
using LuaInterface;
using UnityEngine;
using Xunit;

public class SDKTests
{
    /// <summary>
    /// The Java class that CallSpecialFun reaches; in the last test its "get" handler is the one
    /// returning 1.5f, while CallFun reaches the activity's handler.
    /// </summary>
    const string Tool = "com.game.sdk.SpecialSdkTool";
    const string Activity = "com.unity3d.player.UnityActivity";
    /// <summary>
    /// Each test gets a new instance under xUnit, so the log starts empty in every test.
    /// </summary>
    readonly List<string> _calls = new List<string>();

    // The host plays Java: the activity and the tool class log each call as "method(arg,arg)".
    GameObject Setup(bool enableSDK)
    {
        EngineLoop.Reset();
        AndroidJavaObject.ClearHandlers();
        // Clears the private static init flag by reflection so SDKManager.Setup initialises again
        // in every test; a second Setup while the flag is set adds no initSDK call.
        typeof(SDKManager).GetField("_hasInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        SDKManager.ProcessVersionUpdate("0");
        SDKManager.onProcessEvent = null;
        AndroidJavaObject activity = new AndroidJavaObject(Activity);
        AndroidJavaObject.Register("com.unity3d.player.UnityPlayer", "currentActivity", args => activity);
        foreach (string name in new[] { "initSDK", "checkUpdate", "login" })
        {
            string method = name;
            // The same logging handler serves the tool class and the activity, so either route
            // shows up in _calls.
            AndroidJavaObject.Register(Tool, method, args => Log(method, args));
            AndroidJavaObject.Register(Activity, method, args => Log(method, args));
        }
        SDKManager.Setup(enableSDK, false);
        return GameObject.Find("sdkManager");
    }

    object Log(string method, object[] args)
    {
        _calls.Add(method + "(" + string.Join(",", args) + ")");
        return null;
    }

    [Fact]
    public void SetsUpSignsInAndChecksForUpdates()
    {
        GameObject sdk = Setup(true);
        Assert.NotNull(sdk.GetComponent<SDKHandler>());
        // Already initialised, so this second Setup records nothing and the list still holds only
        // the first initSDK.
        SDKManager.Setup(true, true);
        Assert.Equal(new[] { "initSDK(true,false)" }, _calls);
        Assert.False(SDKManager.isSDKDone);

        // The reply "12&name" splits on '&' into platformID and platformName.
        sdk.SendMessage("ProcessSDKDone", "12&name");
        Assert.True(SDKManager.isSDKDone);
        Assert.Equal("12", SDKManager.platformID);
        Assert.Equal("name", SDKManager.platformName);
        // With the SDK enabled, an error reply turns isSDKDone back off; compare
        // DisabledSDKCountsAsDone.
        sdk.SendMessage("ProcessSDKError", "failed");
        Assert.False(SDKManager.isSDKDone);

        SDKManager.CheckUpdate();
        Assert.Equal("checkUpdate()", _calls[1]);
        Assert.False(SDKManager.versionUpdateDone);
        // Result 2 sets both update flags and is kept as the integer result.
        sdk.SendMessage("ProcessVersionUpdate", "2");
        Assert.True(SDKManager.versionUpdateDone);
        Assert.True(SDKManager.needUpdateVersion);
        Assert.Equal(2, SDKManager.versionUpdateResult);

        string[] got = null;
        SDKManager.onProcessEvent = (a, b, c) => got = new[] { a, b, c };
        // The three '&'-separated parts reach onProcessEvent in order.
        sdk.SendMessage("ProcessEvent", "pay&ok&7");
        Assert.Equal(new[] { "pay", "ok", "7" }, got);
        Assert.True(SDKManager.IsSupportMethod("ProcessSDKDone"));
        Assert.False(SDKManager.IsSupportMethod("ProcessPay"));
    }

    [Fact]
    public void DisabledSDKCountsAsDone()
    {
        Setup(false);
        // With the SDK disabled initSDK is still called, with false first, and even an error
        // leaves the done and update flags finished with no update needed.
        Assert.Equal(new[] { "initSDK(false,false)" }, _calls);
        SDKManager.ProcessSDKError("x");
        Assert.True(SDKManager.isSDKDone);
        Assert.True(SDKManager.versionUpdateDone);
        Assert.False(SDKManager.needUpdateVersion);
    }

    [Fact]
    public void CallsSpreadArgumentsAndReturnTypedValues()
    {
        Setup(true);
        SDKManager.Call("login", "a", 2);
        // A null argument array and a single null argument both reach Java as an empty argument
        // list.
        SDKManager.Call("login", null);
        SDKManager.Call("login", (object)null);
        SDKManager.CallSpecial("login", "b");
        using (LuaState lua = new LuaState())
        {
            // The array items of a Lua table are spread into separate Java arguments, by Call and
            // CallSpecial alike.
            LuaTable table = lua.DoString<LuaTable>("return { 'x', 3 }");
            SDKManager.Call("login", table);
            SDKManager.CallSpecial("login", table);
        }
        // Entry 0 is the initSDK call from Setup, so the range starts at 1.
        Assert.Equal(new[] { "login(a,2)", "login()", "login()", "login(b)", "login(x,3)", "login(x,3)" }, _calls.GetRange(1, 6));

        AndroidJavaObject.Register(Activity, "get", args => (string)args[0] == "i" ? 5 : (object)"s");
        AndroidJavaObject.Register(Tool, "get", args => 1.5f);
        Assert.Equal(5, SDKManager.CallFun(1, "get", "i"));
        Assert.Equal("s", SDKManager.CallFun(3, "get", "x"));
        Assert.Null(SDKManager.CallFun(4, "get", "i"));
        Assert.Equal(1.5f, SDKManager.CallSpecialFun(2, "get"));
        Assert.Null(SDKManager.CallSpecialFun(0, "get"));
    }
}
