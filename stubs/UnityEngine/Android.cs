// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass): the host plays the Java side with
// handlers registered by class and member name; with none, a call does nothing and a typed call gives the default.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, Func<object[], object>> _handlers = new Dictionary<string, Func<object[], object>>();

        // Host side: the handler answering a member (method or static field) of a Java class.
        public static void Register(string className, string memberName, Func<object[], object> handler)
        {
            _handlers[className + "." + memberName] = handler;
        }
        public static void ClearHandlers() { _handlers.Clear(); }

        readonly string _className;

        public AndroidJavaObject(string className) { _className = className; }

        T Invoke<T>(string memberName, object[] args)
        {
            Func<object[], object> handler;
            if (!_handlers.TryGetValue(_className + "." + memberName, out handler)) return default(T);
            object result = handler(args ?? new object[0]);
            return null == result ? default(T) : (T)result;
        }

        public T GetStatic<T>(string fieldName) { return Invoke<T>(fieldName, null); }
        public void Call(string methodName, params object[] args) { Invoke<object>(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Invoke<T>(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Invoke<object>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Invoke<T>(methodName, args); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
