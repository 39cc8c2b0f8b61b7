// Stand-in for tolua's ToLua and TypeChecker: moving values between the Lua stack and C#. Numbers,
// strings, booleans and nil cross as Lua values, Vector3/Vector2 as tables {x, y, z}, Lua functions
// and tables as LuaFunction/LuaTable references, enums and other objects as userdata.
using System;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    // Marks an out parameter in TypeChecker.CheckTypes; the script passes nil in its place.
    public class LuaOut<T>
    {
    }

    public static class ToLua
    {
        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != count)
            {
                throw new LuaException(string.Format("no overload for method takes '{0}' arguments", n));
            }
        }

        public static object ToObject(IntPtr L, int idx)
        {
            return LuaTypes.LUA_TUSERDATA == LuaDLL.lua_type(L, idx) ? LuaState.Get(L).ToObject(LuaDLL.Get(L), idx) : null;
        }

        public static object ToVarObject(IntPtr L, int idx)
        {
            Lua l = LuaDLL.Get(L);
            switch (l.Type(idx))
            {
                case LuaType.Number:
                    return l.ToNumber(idx);
                case LuaType.String:
                    return LuaDLL.ToStr(l, idx);
                case LuaType.Boolean:
                    return l.ToBoolean(idx);
                case LuaType.Function:
                    return ToLuaFunction(L, idx);
                case LuaType.Table:
                    l.PushCopy(idx);
                    return new LuaTable(LuaState.Get(L), l.Ref(LuaRegistry.Index));
                case LuaType.UserData:
                    return ToObject(L, idx);
            }
            return null;
        }

        public static LuaFunction ToLuaFunction(IntPtr L, int idx)
        {
            Lua l = LuaDLL.Get(L);
            if (LuaType.Function != l.Type(idx))
            {
                return null;
            }
            l.PushCopy(idx);
            return new LuaFunction(LuaState.Get(L), l.Ref(LuaRegistry.Index));
        }

        // nil gives null; a value of another type is an error.
        public static object CheckObject(IntPtr L, int idx, Type t)
        {
            if (!TypeChecker.CheckType(L, idx, t))
            {
                throw LuaDLL.ArgError(L, idx, t.FullName);
            }
            return ChangeType(ToVarObject(L, idx), t);
        }

        public static object CheckUnityObject(IntPtr L, int idx, Type t)
        {
            return CheckObject(L, idx, t);
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int idx)
        {
            return (LuaFunction)CheckObject(L, idx, typeof(LuaFunction));
        }

        public static string CheckString(IntPtr L, int idx)
        {
            return (string)CheckObject(L, idx, typeof(string));
        }

        // A Lua string's bytes, or a byte[] userdata.
        public static byte[] CheckByteBuffer(IntPtr L, int idx)
        {
            if (LuaTypes.LUA_TSTRING == LuaDLL.lua_type(L, idx))
            {
                return LuaDLL.Get(L).ToBuffer(idx, false);
            }
            return (byte[])CheckObject(L, idx, typeof(byte[]));
        }

        // A Lua array of T, or a T[] userdata.
        public static T[] CheckObjectArray<T>(IntPtr L, int idx)
        {
            if (LuaTypes.LUA_TTABLE == LuaDLL.lua_type(L, idx))
            {
                LuaTable table = (LuaTable)ToVarObject(L, idx);
                object[] items = table.ToArray();
                table.Dispose();
                return Array.ConvertAll(items, o => (T)ChangeType(o, typeof(T)));
            }
            return (T[])CheckObject(L, idx, typeof(T[]));
        }

        public static Vector3 ToVector3(IntPtr L, int idx)
        {
            Lua l = LuaDLL.Get(L);
            if (LuaType.Table != l.Type(idx))
            {
                throw LuaDLL.ArgError(L, idx, "Vector3");
            }
            idx = l.AbsIndex(idx);
            l.GetField(idx, "x");
            l.GetField(idx, "y");
            l.GetField(idx, "z");
            Vector3 v = new Vector3((float)l.ToNumber(-3), (float)l.ToNumber(-2), (float)l.ToNumber(-1));
            l.Pop(3);
            return v;
        }

        public static void Push(IntPtr L, object o)
        {
            Lua l = LuaDLL.Get(L);
            if (null == o || o is UnityEngine.Object u && u == null)
            {
                l.PushNil();
            }
            else if (o is string s)
            {
                LuaDLL.lua_pushstring(L, s);
            }
            else if (o is bool b)
            {
                l.PushBoolean(b);
            }
            else if (o is float || o is double)
            {
                LuaDLL.lua_pushnumber(L, Convert.ToDouble(o));
            }
            else if (o.GetType().IsPrimitive)
            {
                l.PushInteger(Convert.ToInt64(o));
            }
            else if (o is Vector3 v)
            {
                PushTable(l, "x", v.x, "y", v.y, "z", v.z);
            }
            else if (o is Vector2 w)
            {
                PushTable(l, "x", w.x, "y", w.y);
            }
            else if (o is LuaBaseRef r)
            {
                l.RawGetInteger(LuaRegistry.Index, r.reference);
            }
            else
            {
                LuaState.Get(L).PushUserData(l, o);
            }
        }

        /// <summary>
        /// Tables made here get no metatable, unlike tolua, where a pushed Vector3 or Vector2 gets
        /// its Lua-side class as metatable, so the methods and operators that class gives are
        /// missing on these tables in this stub.
        /// </summary>
        private static void PushTable(Lua l, params object[] fields)
        {
            l.NewTable();
            for (int i = 0; i < fields.Length; i += 2)
            {
                LuaDLL.lua_pushnumber(l.Handle, (float)fields[i + 1]);
                l.SetField(-2, (string)fields[i]);
            }
        }

        public static void PushObject(IntPtr L, object o)
        {
            Push(L, o);
        }

        public static void PushValue(IntPtr L, object o)
        {
            Push(L, o);
        }

        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            LuaDLL.lua_pushstring(L, null == o ? "null" : o.ToString());
            return 1;
        }

        // A value read from Lua as the C# type t (numbers to any numeric type or enum; nil to default).
        internal static object ChangeType(object o, Type t)
        {
            if (null == o)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (t.IsInstanceOfType(o))
            {
                return o;
            }
            return t.IsEnum ? Enum.ToObject(t, Convert.ToInt64(o)) : Convert.ChangeType(o, t);
        }
    }

    public static class TypeChecker
    {
        public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
        {
            for (int i = 0; i < types.Length; i++)
            {
                if (!CheckType(L, begin + i, types[i]))
                {
                    return false;
                }
            }
            return true;
        }

        internal static bool CheckType(IntPtr L, int idx, Type t)
        {
            if (t.IsGenericType && typeof(LuaOut<>) == t.GetGenericTypeDefinition() || typeof(object) == t)
            {
                return true;
            }
            switch (LuaDLL.lua_type(L, idx))
            {
                case LuaTypes.LUA_TNONE:
                case LuaTypes.LUA_TNIL:
                    return !t.IsValueType;
                case LuaTypes.LUA_TNUMBER:
                    return t.IsPrimitive && typeof(bool) != t || t.IsEnum || typeof(string) == t;
                case LuaTypes.LUA_TSTRING:
                    return typeof(string) == t || typeof(byte[]) == t;
                case LuaTypes.LUA_TBOOLEAN:
                    return typeof(bool) == t;
                case LuaTypes.LUA_TFUNCTION:
                    return typeof(LuaFunction) == t;
                case LuaTypes.LUA_TTABLE:
                    return typeof(LuaTable) == t || typeof(Vector3) == t || t.IsArray;
                case LuaTypes.LUA_TUSERDATA:
                    object o = ToLua.ToObject(L, idx);
                    return null == o ? !t.IsValueType : t.IsInstanceOfType(o);
            }
            return false;
        }
    }
}
