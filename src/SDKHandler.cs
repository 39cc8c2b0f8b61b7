/*
 * Unity component whose public methods receive a string message by name; each one forwards it to
 * SDKManager.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// 挂在sdkManager上, 接收Java端(UnitySendMessage)的回调并转给SDKManager
/// </summary>
public class SDKHandler : MonoBehaviour
{
    public void ProcessSDKDone(string msg)
    {
        SDKManager.ProcessSDKDone(msg);
    }

    public void ProcessSDKError(string msg)
    {
        SDKManager.ProcessSDKError(msg);
    }

    public void ProcessVersionUpdate(string msg)
    {
        SDKManager.ProcessVersionUpdate(msg);
    }

    // msg: a&b&c
    public void ProcessEvent(string msg)
    {
        // With fewer than two '&', args[2] throws; parts after the third are dropped.
        string[] args = msg.Split('&');
        if (null != SDKManager.onProcessEvent)
        {
            SDKManager.onProcessEvent(args[0], args[1], args[2]);
        }
    }

    // 热更的Lua用来判断当前包是否处理某个回调
    public static bool IsSupportMethod(string functionName)
    {
        // Only public instance methods declared here count, so inherited methods and this static
        // one give false.
        return null != typeof(SDKHandler).GetMethod(functionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
    }
}
