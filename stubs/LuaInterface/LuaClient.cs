// Stand-in for tolua's LuaClient: the MonoBehaviour that owns the Lua state. Awake creates it, opens libraries,
// binds the project's classes (LuaBinder), loads scripts and starts the subclass's main script; OnDestroy disposes it.
using UnityEngine;

namespace LuaInterface
{
    public abstract class LuaClient : MonoBehaviour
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

        // The subclass runs its main script and calls into it.
        protected abstract void StartMain();

        protected abstract void CallMain();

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
