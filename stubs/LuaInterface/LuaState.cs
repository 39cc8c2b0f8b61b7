// Stand-in for tolua's LuaState: a real Lua 5.4 state (KeraLua) with tolua's registration API. Bound
// classes are tables that double as the metatable of their instances; instances are userdata holding
// an id into this state's object table, and the same object always pushes as the same userdata.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        // Run once per state. wrap() puts every registered function behind a check that raises the
        // error it recorded; index/newindex send reads and writes to the registered functions,
        // getters and setters, then to the nearest registered base class.
        private const string Boot = @"
local mark, gc, eq, str, log, load = ...
local rawget, rawequal, getmetatable, setmetatable, type, error, tostring = rawget, rawequal, getmetatable, setmetatable, type, error, tostring
local function chk(a, ...)
  if rawequal(a, mark) then error((...), 2) end
  return a, ...
end
local function wrap(f) return function(...) return chk(f(...)) end end
local function index(self, k)
  local m = type(self) == 'table' and self or getmetatable(self)
  repeat
    local v = rawget(m, k)
    if v ~= nil then return v end
    v = rawget(m, '.get')[k]
    if v then return v(self) end
    m = rawget(m, '.base')
  until not m
end
local function newindex(self, k, v)
  local m = type(self) == 'table' and self or getmetatable(self)
  repeat
    local s = rawget(m, '.set')[k]
    if s then return s(self, v) end
    m = rawget(m, '.base')
  until not m
  error('field or property ' .. tostring(k) .. ' does not exist', 2)
end
local cmt = { __index = index, __newindex = newindex }
eq, str, log = wrap(eq), wrap(str), wrap(log)
print = function(...)
  local t = table.pack(...)
  for i = 1, t.n do t[i] = tostring(t[i]) end
  log(table.concat(t, '\t'))
end
table.insert(package.searchers, 2, wrap(load))
return wrap, function()
  return setmetatable({ ['.get'] = {}, ['.set'] = {}, __index = index, __newindex = newindex, __eq = eq, __tostring = str, __gc = gc }, cmt)
end";

        private static readonly IntPtr Mark = new IntPtr(0x70A1);
        private static readonly Dictionary<IntPtr, LuaState> _states = new Dictionary<IntPtr, LuaState>();
        private Lua _lua;
        private readonly List<KeraLua.LuaFunction> _keep = new List<KeraLua.LuaFunction>();
        private readonly List<object> _objects = new List<object>();
        private readonly Stack<int> _free = new Stack<int>();
        private readonly Dictionary<object, int> _ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        private readonly Dictionary<Type, int> _metas = new Dictionary<Type, int>();
        private int _uboxRef;
        private int _wrapRef;
        private int _newClassRef;
        private int _defaultMetaRef;

        public LuaState()
        {
            // Only the standard Lua 5.4 libraries are opened here; tolua also opens its own, such
            // as the global tolua table and int64.
            _lua = new Lua(true);
            _lua.Encoding = Encoding.UTF8;
            _states[_lua.Handle] = this;
            _lua.NewTable();
            _lua.NewTable();
            _lua.PushString("v");
            _lua.SetField(-2, "__mode");
            _lua.SetMetaTable(-2);
            _uboxRef = _lua.Ref(LuaRegistry.Index);
            _lua.LoadString(Boot, "LuaState");
            _lua.PushLightUserData(Mark);
            foreach (LuaCSFunction f in new LuaCSFunction[] { Gc, DefaultEq, ToLua.op_ToString, Log, Load })
            {
                _lua.PushCFunction(Fn(f));
            }
            Check(_lua.PCall(6, 2, 0));
            _newClassRef = _lua.Ref(LuaRegistry.Index);
            _wrapRef = _lua.Ref(LuaRegistry.Index);
            _defaultMetaRef = NewClass();
        }

        internal static LuaState Get(IntPtr L)
        {
            return _states[Lua.FromIntPtr(L).MainThread.Handle];
        }

        // The native callback for f: a C# exception or a recorded error comes back as (mark, message),
        // which the Lua-side wrapper raises.
        private KeraLua.LuaFunction Fn(LuaCSFunction f)
        {
            KeraLua.LuaFunction fn = l =>
            {
                int n;
                try
                {
                    n = f(l);
                }
                catch (Exception e)
                {
                    n = LuaDLL.toluaL_exception(l, e);
                }
                if (null == LuaDLL.pendingError)
                {
                    return n;
                }
                Lua.FromIntPtr(l).PushLightUserData(Mark);
                LuaDLL.lua_pushstring(l, LuaDLL.pendingError);
                LuaDLL.pendingError = null;
                return 2;
            };
            _keep.Add(fn);
            return fn;
        }

        private void Check(LuaStatus status)
        {
            if (LuaStatus.OK != status)
            {
                string msg = LuaDLL.ToStr(_lua, -1);
                _lua.Pop(1);
                throw new LuaException(msg);
            }
        }

        private void PushWrapped(LuaCSFunction f)
        {
            _lua.RawGetInteger(LuaRegistry.Index, _wrapRef);
            _lua.PushCFunction(Fn(f));
            Check(_lua.PCall(1, 1, 0));
        }

        // Sets key of the table below the value on the stack, without metamethods; pops the value.
        private void RawSetField(string key)
        {
            _lua.PushString(key);
            _lua.Insert(-2);
            _lua.RawSet(-3);
        }

        private int NewClass()
        {
            _lua.RawGetInteger(LuaRegistry.Index, _newClassRef);
            Check(_lua.PCall(0, 1, 0));
            return _lua.Ref(LuaRegistry.Index);
        }

        public void BeginModule(string name)
        {
            if (null == name)
            {
                _lua.PushGlobalTable();
            }
            else if (LuaType.Table != _lua.GetField(-1, name))
            {
                _lua.Pop(1);
                _lua.NewTable();
                _lua.PushCopy(-1);
                _lua.SetField(-3, name);
            }
        }

        public void EndModule()
        {
            _lua.Pop(1);
        }

        public void BeginClass(Type t, Type baseType, string name = null)
        {
            int meta = NewClass();
            _metas[t] = meta;
            _lua.RawGetInteger(LuaRegistry.Index, meta);
            _lua.PushString(name ?? t.Name);
            _lua.PushCopy(-2);
            _lua.RawSet(-4);
        }

        // Links every registered class to its nearest registered base (unregistered bases are skipped).
        public void EndClass()
        {
            _lua.Pop(1);
            foreach (KeyValuePair<Type, int> m in _metas)
            {
                _lua.RawGetInteger(LuaRegistry.Index, m.Value);
                _lua.RawGetInteger(LuaRegistry.Index, MetaOf(m.Key.BaseType));
                RawSetField(".base");
                _lua.Pop(1);
            }
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            PushWrapped(func);
            RawSetField(name);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            foreach (KeyValuePair<string, LuaCSFunction> f in new[] { KeyValuePair.Create(".get", get), KeyValuePair.Create(".set", set) })
            {
                if (null != f.Value)
                {
                    _lua.PushString(f.Key);
                    _lua.RawGet(-2);
                    PushWrapped(f.Value);
                    RawSetField(name);
                    _lua.Pop(1);
                }
            }
        }

        public void RegConstant(string name, double d)
        {
            LuaDLL.lua_pushnumber(_lua.Handle, d);
            RawSetField(name);
        }

        public void DoString(string chunk, string chunkName = "LuaState.DoString")
        {
            Run(Encoding.UTF8.GetBytes(chunk), chunkName, 0);
        }

        public T DoString<T>(string chunk, string chunkName = "LuaState.DoString")
        {
            Run(Encoding.UTF8.GetBytes(chunk), chunkName, 1);
            object o = ToLua.ToVarObject(_lua.Handle, -1);
            _lua.Pop(1);
            return (T)ToLua.ChangeType(o, typeof(T));
        }

        public void DoFile(string fileName)
        {
            // The name is searched exactly as given, with no .lua appended, whereas tolua's file
            // lookup adds that extension when it is missing.
            byte[] code = LuaFileUtils.Instance.ReadFile(fileName);
            if (null == code)
            {
                throw new LuaException("cannot open " + fileName);
            }
            Run(code, "@" + fileName, 0);
        }

        private void Run(byte[] code, string name, int nresults)
        {
            Check(_lua.LoadBuffer(code, name));
            // No message handler is passed, so a raised error carries no stack traceback; tolua's
            // calls append one.
            Check(_lua.PCall(0, nresults, 0));
        }

        // Looks a dotted name up from the globals, e.g. "HotUpdateMain.Init".
        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            _lua.PushGlobalTable();
            foreach (string part in name.Split('.'))
            {
                if (LuaType.Table == _lua.Type(-1))
                {
                    _lua.PushString(part);
                    _lua.RawGet(-2);
                }
                else
                {
                    _lua.PushNil();
                }
                _lua.Remove(-2);
            }
            if (LuaType.Function == _lua.Type(-1))
            {
                // Each call takes a new registry reference and builds a new LuaFunction, whereas
                // tolua caches one per name and hands it back again.
                return new LuaFunction(this, _lua.Ref(LuaRegistry.Index));
            }
            _lua.Pop(1);
            if (beLogMiss)
            {
                UnityEngine.Debug.LogWarning("Lua function " + name + " not exists");
            }
            return null;
        }

        internal object[] Call(int reference, object[] args)
        {
            int top = _lua.GetTop();
            _lua.CheckStack(args.Length + 1);
            _lua.RawGetInteger(LuaRegistry.Index, reference);
            foreach (object arg in args)
            {
                ToLua.Push(_lua.Handle, arg);
            }
            Check(_lua.PCall(args.Length, -1, 0));
            object[] results = new object[_lua.GetTop() - top];
            for (int i = 0; i < results.Length; i++)
            {
                results[i] = ToLua.ToVarObject(_lua.Handle, top + 1 + i);
            }
            _lua.SetTop(top);
            return results;
        }

        internal object[] ToArray(int reference)
        {
            _lua.RawGetInteger(LuaRegistry.Index, reference);
            object[] items = new object[_lua.RawLen(-1)];
            for (int i = 0; i < items.Length; i++)
            {
                _lua.RawGetInteger(-1, i + 1);
                items[i] = ToLua.ToVarObject(_lua.Handle, -1);
                _lua.Pop(1);
            }
            _lua.Pop(1);
            return items;
        }

        internal void Unref(int reference)
        {
            if (null != _lua)
            {
                _lua.Unref(LuaRegistry.Index, reference);
            }
        }

        private int MetaOf(Type t)
        {
            for (; null != t; t = t.BaseType)
            {
                int meta;
                if (_metas.TryGetValue(t, out meta))
                {
                    return meta;
                }
            }
            return _defaultMetaRef;
        }

        internal void PushUserData(Lua l, object o)
        {
            int id;
            if (_ids.TryGetValue(o, out id))
            {
                l.RawGetInteger(LuaRegistry.Index, _uboxRef);
                if (LuaType.UserData == l.RawGetInteger(-1, id))
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(2);
            }
            else
            {
                id = _free.Count > 0 ? _free.Pop() : _objects.Count;
                if (id == _objects.Count)
                {
                    _objects.Add(null);
                }
                _objects[id] = o;
                _ids[o] = id;
            }
            Marshal.WriteInt32(l.NewUserData(4), id);
            l.RawGetInteger(LuaRegistry.Index, MetaOf(o.GetType()));
            l.SetMetaTable(-2);
            l.RawGetInteger(LuaRegistry.Index, _uboxRef);
            l.PushCopy(-2);
            l.RawSetInteger(-2, id);
            l.Pop(1);
        }

        // The object of a userdata; a destroyed UnityEngine.Object reads as null, as in tolua.
        internal object ToObject(Lua l, int idx)
        {
            object o = _objects[Marshal.ReadInt32(l.ToUserData(idx))];
            return o is UnityEngine.Object u && u == null ? null : o;
        }

        // __gc of a userdata: frees its id unless the object was pushed again meanwhile.
        private int Gc(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            int id = Marshal.ReadInt32(l.ToUserData(1));
            l.RawGetInteger(LuaRegistry.Index, _uboxRef);
            if (LuaType.Nil == l.RawGetInteger(-1, id))
            {
                _ids.Remove(_objects[id]);
                _objects[id] = null;
                _free.Push(id);
            }
            l.Pop(2);
            return 0;
        }

        private static int DefaultEq(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, Equals(ToLua.ToObject(L, 1), ToLua.ToObject(L, 2)));
            return 1;
        }

        private static int Log(IntPtr L)
        {
            Debugger.Log(ToLua.CheckString(L, 1));
            return 0;
        }

        // package.searchers entry: finds modules through LuaFileUtils (a.b -> a/b.lua).
        private int Load(IntPtr L)
        {
            string fileName = ToLua.CheckString(L, 1).Replace('.', '/') + ".lua";
            byte[] code = LuaFileUtils.Instance.ReadFile(fileName);
            if (null == code)
            {
                LuaDLL.lua_pushstring(L, "\n\tno file '" + fileName + "' in LuaFileUtils");
                return 1;
            }
            Lua l = Lua.FromIntPtr(L);
            if (LuaStatus.OK != l.LoadBuffer(code, "@" + fileName))
            {
                return LuaDLL.luaL_throw(L, LuaDLL.ToStr(l, -1));
            }
            return 1;
        }

        public void Dispose()
        {
            if (null != _lua)
            {
                _states.Remove(_lua.Handle);
                _lua.Dispose();
                _lua = null;
            }
        }
    }
}
