// Stand-in for tolua's LuaDLL (the raw Lua API), on KeraLua's Lua 5.4. A registered C# function never
// raises a Lua error here: luaL_throw/toluaL_exception record the message and the Lua-side wrapper
// LuaState puts around every registered function raises it (a longjmp across managed frames hangs .NET).
using System;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr luaState);

    public enum LuaTypes
    {
        LUA_TNONE = -1, LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TNUMBER = 3,
        LUA_TSTRING = 4, LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7,
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t) { }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class LuaByteBufferAttribute : Attribute { }

    public class LuaException : Exception
    {
        public LuaException(string msg) : base(msg) { }
    }

    public static class LuaDLL
    {
        // The error a registered function left for its Lua-side wrapper to raise.
        [ThreadStatic] internal static string pendingError;

        internal static Lua Get(IntPtr L)
        {
            return Lua.FromIntPtr(L);
        }

        internal static string ToStr(Lua l, int idx)
        {
            return Encoding.UTF8.GetString(l.ToBuffer(idx, false));
        }

        public static int lua_gettop(IntPtr L) { return Get(L).GetTop(); }

        public static LuaTypes lua_type(IntPtr L, int idx) { return (LuaTypes)Get(L).Type(idx); }

        public static double lua_tonumber(IntPtr L, int idx) { return Get(L).ToNumber(idx); }

        public static bool lua_toboolean(IntPtr L, int idx) { return Get(L).ToBoolean(idx); }

        // tolua's Lua has one number type: a whole number reaches Lua 5.4 as an integer, so it reads as 3001, not 3001.0.
        public static void lua_pushnumber(IntPtr L, double n)
        {
            if (Math.Floor(n) == n && n >= long.MinValue && n < long.MaxValue) Get(L).PushInteger((long)n);
            else Get(L).PushNumber(n);
        }

        public static void lua_pushinteger(IntPtr L, long n) { Get(L).PushInteger(n); }

        public static void lua_pushboolean(IntPtr L, bool b) { Get(L).PushBoolean(b); }

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (null == s)
            {
                Get(L).PushNil();
            }
            else
            {
                Get(L).PushBuffer(Encoding.UTF8.GetBytes(s));
            }
        }

        public static void tolua_pushint64(IntPtr L, long n) { Get(L).PushInteger(n); }

        public static void tolua_pushuint64(IntPtr L, ulong n) { Get(L).PushInteger(unchecked((long)n)); }

        public static double luaL_checknumber(IntPtr L, int idx)
        {
            if (!Get(L).IsNumber(idx))
            {
                throw ArgError(L, idx, "number");
            }
            return Get(L).ToNumber(idx);
        }

        public static bool luaL_checkboolean(IntPtr L, int idx)
        {
            if (lua_type(L, idx) != LuaTypes.LUA_TBOOLEAN)
            {
                throw ArgError(L, idx, "boolean");
            }
            return Get(L).ToBoolean(idx);
        }

        internal static LuaException ArgError(IntPtr L, int idx, string expected)
        {
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", idx, expected, Get(L).TypeName(idx)));
        }

        public static int luaL_throw(IntPtr L, string message)
        {
            pendingError = message;
            return 0;
        }

        public static int toluaL_exception(IntPtr L, Exception e, string msg = null)
        {
            pendingError = msg ?? e.Message;
            return 0;
        }
    }
}
