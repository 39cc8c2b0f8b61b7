// Stand-in for tolua's LuaBaseRef, LuaFunction and LuaTable: references (registry refs) to Lua values.
using System;

namespace LuaInterface
{
    public class LuaBaseRef : IDisposable
    {
        protected LuaState _state;
        internal int reference;

        public LuaBaseRef(LuaState state, int reference)
        {
            _state = state;
            this.reference = reference;
        }

        public void Dispose()
        {
            if (null != _state)
            {
                _state.Unref(reference);
                _state = null;
            }
        }
    }

    public class LuaFunction : LuaBaseRef
    {
        public LuaFunction(LuaState state, int reference) : base(state, reference)
        {
        }

        // Calls the function; a Lua error is thrown as a LuaException. Returns its results.
        public object[] Call(params object[] args)
        {
            return _state.Call(reference, args);
        }

        // For DelegateFactory: the first result as type ret (nothing for void).
        internal object Invoke(Type ret, object[] args)
        {
            object[] results = Call(args);
            return typeof(void) == ret ? null : ToLua.ChangeType(results.Length > 0 ? results[0] : null, ret);
        }
    }

    public class LuaTable : LuaBaseRef
    {
        public LuaTable(LuaState state, int reference) : base(state, reference)
        {
        }

        // The array part t[1..#t].
        public object[] ToArray()
        {
            return _state.ToArray(reference);
        }
    }
}
