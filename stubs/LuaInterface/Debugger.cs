// Stand-in for tolua's Debugger: logs through UnityEngine.Debug.
namespace LuaInterface
{
    public static class Debugger
    {
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void LogError(object message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
