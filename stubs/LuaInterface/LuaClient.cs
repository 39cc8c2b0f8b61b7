// Stand-in for tolua's LuaClient: the MonoBehaviour that owns the Lua state. Awake creates it, opens
// libraries, binds the project's classes (LuaBinder), loads scripts and starts Main; OnDestroy disposes it.
using UnityEngine;

namespace LuaInterface
{
    public class LuaClient : MonoBehaviour
    {
        protected LuaState luaState = null;

        protected virtual void Awake()
        {
            luaState = new LuaState();
            OpenLibs();
            LuaBinder.Bind(luaState);
            LoadLuaFiles();
        }

        // The standard libraries are open already; subclasses add their own.
        protected virtual void OpenLibs()
        {
        }

        protected void OpenCJson()
        {
            LuaCJson.Open(luaState);
        }

        protected virtual void LoadLuaFiles()
        {
            StartMain();
        }

        protected virtual void StartMain()
        {
            luaState.DoFile("Main.lua");
            CallMain();
        }

        protected virtual void CallMain()
        {
            LuaFunction main = luaState.GetFunction("Main");
            main.Call();
            main.Dispose();
        }

        public virtual void Destroy()
        {
            if (null != luaState)
            {
                luaState.Dispose();
                luaState = null;
            }
        }

        protected virtual void OnDestroy()
        {
            Destroy();
        }
    }
}
