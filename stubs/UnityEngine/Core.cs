// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
// coroutines and the frame loop (EngineLoop, driven by the host in place of the engine's player loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        static int _nextId = 1;
        internal bool _destroyed;
        internal bool _destroyPending;
        readonly int _instanceId = _nextId++;
        public string name { get; set; }
        public HideFlags hideFlags { get; set; }

        public override int GetHashCode() { return _instanceId; }
        public override bool Equals(object other) { return other is Object o ? this == o : (null == other && _destroyed); }
        public override string ToString() { return _destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj) || obj._destroyPending) return;
            obj._destroyPending = true;
            EngineLoop.QueueDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // The allowDestroyingAssets flag is ignored and any object is destroyed, whereas Unity
            // refuses to destroy an asset, logging an error, unless the flag is true.
            if (IsNull(obj)) return;
            obj.DestroyNow();
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (null != go) go.transform.root.gameObject._dontDestroyOnLoad = true;
        }
        internal virtual void DestroyNow() { _destroyed = true; }
    }

    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, HideAndDontSave = 61 }

    public sealed partial class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> _components = new List<Component>();
        internal bool _dontDestroyOnLoad;
        bool _activeSelf = true;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            All.Add(this);
            // A Transform kind among the components (RectTransform) takes the plain Transform's place.
            Type transformType = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            AddComponentInternal((Component)Activator.CreateInstance(transformType, true));
            foreach (Type t in components) if (t != transformType) AddComponent(t);
        }

        public Transform transform { get { return (Transform)_components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get { return _activeSelf && (null == transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            ChangeActive(() => _activeSelf = value);
        }

        // Makes a change that may switch objects below this one on or off, then sends what it switched: Awake then
        // OnEnable for each component now active (as Unity does on activation and on Instantiate), OnDisable for each
        // one no longer active.
        internal void ChangeActive(Action change)
        {
            List<Behaviour> before = new List<Behaviour>();
            foreach (Component c in ComponentsBelow())
            {
                if (c is Behaviour b && b._awoken && b.isActiveAndEnabled) before.Add(b);
            }
            change();
            foreach (Component c in ComponentsBelow())
            {
                if (c.gameObject.activeInHierarchy) c.EnsureAwake();
                if (c is Behaviour b && b._awoken && !b._destroyed && b.isActiveAndEnabled != before.Contains(b)) b.SendEnable(!before.Contains(b));
            }
        }

        internal IEnumerable<Component> ComponentsBelow()
        {
            foreach (Component c in _components.ToArray()) yield return c;
            foreach (Transform child in transform._children.ToArray())
                foreach (Component c in child.gameObject.ComponentsBelow()) yield return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            return AddComponentInternal(c);
        }
        Component AddComponentInternal(Component c)
        {
            c._gameObject = this;
            // The name is copied once, so renaming the GameObject later leaves its components'
            // names unchanged; in Unity a component's name always reads and writes its
            // GameObject's name.
            c.name = name;
            _components.Add(c);
            if (activeInHierarchy)
            {
                c.EnsureAwake();
                Behaviour b = c as Behaviour;
                if (null != b && b.enabled && !c._destroyed) b.SendEnable(true);
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in _components) if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in _components) if (!c._destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in _components) if (!c._destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            CollectInChildren(result, includeInactive);
        }
        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in _components) if (!c._destroyed && c is T t) list.Add(t);
            foreach (Transform child in transform._children) child.gameObject.CollectInChildren(list, includeInactive);
        }
        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            string[] parts = path.Split('/');
            foreach (GameObject go in All)
            {
                if (go._destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = null != t && t.name == parts[i];
                }
                if (ok && (!name.StartsWith("/") || null == t.parent)) return go;
            }
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (Component c in _components.ToArray())
            {
                if (!(c is MonoBehaviour) || c._destroyed) continue;
                found |= c.Invoke(methodName, null == value ? null : new object[] { value });
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal override void DestroyNow()
        {
            if (_destroyed) return;
            foreach (Transform child in transform._children.ToArray()) child.gameObject.DestroyNow();
            bool wasActive = activeInHierarchy;
            for (int i = _components.Count - 1; i >= 0; i--)
            {
                Component c = _components[i];
                Behaviour b = c as Behaviour;
                if (wasActive && null != b && b.enabled && b._awoken && !b._destroyed) b.SendEnable(false);
            }
            for (int i = _components.Count - 1; i >= 0; i--) _components[i].DestroyComponent();
            if (null != transform.parent) transform.parent._children.Remove(transform);
            _destroyed = true;
            All.Remove(this);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public partial class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;
        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { _gameObject.GetComponentsInChildren(includeInactive, result); }
        public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }

        // Calls a message method (public or private) by name; true when the component has it.
        internal bool Invoke(string methodName, object[] args)
        {
            MethodInfo m = FindMessage(GetType(), methodName, null == args ? 0 : args.Length);
            if (null == m) return false;
            try
            {
                m.Invoke(this, null == args && m.GetParameters().Length == 1 ? new object[] { null } : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        static readonly Dictionary<string, MethodInfo> _messageCache = new Dictionary<string, MethodInfo>();
        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo found;
            if (_messageCache.TryGetValue(key, out found)) return found;
            for (Type t = type; null != t && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == name && (n == argCount || (argCount == 0 && n == 1 && name != "Update")))
                    {
                        if (n == argCount || null == found) found = m;
                    }
                }
                if (null != found) break;
            }
            _messageCache[key] = found;
            return found;
        }

        internal void EnsureAwake()
        {
            if (_awoken || _destroyed) return;
            _awoken = true;
            if (!(this is MonoBehaviour)) return;
            Invoke("Awake", new object[0]);
            EngineLoop.QueueStart(this);
        }

        internal void DestroyComponent()
        {
            if (_destroyed) return;
            _destroyed = true;
            if (_awoken && this is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                Invoke("OnDestroy", new object[0]);
            }
        }

        internal override void DestroyNow()
        {
            if (_destroyed) return;
            if (this is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
                return;
            }
            Behaviour b = this as Behaviour;
            if (null != b && b.isActiveAndEnabled && _awoken) b.SendEnable(false);
            DestroyComponent();
            _gameObject._components.Remove(this);
        }
    }

    public partial class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (_destroyed || !_gameObject.activeInHierarchy) return;
                EnsureAwake();
                SendEnable(value);
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && !_destroyed && _gameObject.activeInHierarchy; } }
        internal virtual void SendEnable(bool on)
        {
            if (this is MonoBehaviour) Invoke(on ? "OnEnable" : "OnDisable", new object[0]);
        }
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Nothing checks activeInHierarchy here, so the routine runs at once even on an
            // inactive GameObject; Unity refuses to start a coroutine there, logs an error and
            // returns null.
            Coroutine co = new Coroutine(this, routine);
            _coroutines.Add(co);
            co.Step();
            return co;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine co in _coroutines) co.done = true;
            _coroutines.Clear();
        }
        public void Invoke(string methodName, float time)
        {
            // The delayed call runs as a coroutine, so StopAllCoroutines cancels it; in Unity
            // StopAllCoroutines leaves pending Invoke calls alone and only CancelInvoke or
            // destruction stops them.
            StartCoroutine(InvokeLater(methodName, time));
        }
        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Invoke(methodName, new object[0]);
        }
        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// isDone is always true, so any AsyncOperation yielded from a coroutine counts as finished
        /// on the coroutine's next step; Unity's reports false until the operation completes.
        /// </summary>
        public virtual bool isDone { get { return true; } }
        public virtual float progress { get { return isDone ? 1f : 0f; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour _owner;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        object _wait;
        float _waitUntil;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        bool Waiting()
        {
            if (null == _wait) return false;
            if (_wait is WaitForSeconds) return Time.time < _waitUntil;
            if (_wait is Coroutine co) return !co.done;
            if (_wait is AsyncOperation op) return !op.isDone;
            if (_wait is CustomYieldInstruction cy) return cy.keepWaiting;
            return false;
        }

        // Runs the routine to its next yield; nested enumerators run in place, as Unity does.
        internal void Step()
        {
            if (done || Waiting()) return;
            _wait = null;
            while (_stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    _stack.Push(nested);
                    continue;
                }
                _wait = y;
                if (y is WaitForSeconds w) _waitUntil = Time.time + w.seconds;
                return;
            }
            Finish();
        }
        void Finish()
        {
            done = true;
            _owner._coroutines.Remove(this);
        }
    }

    public partial class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> _children = new List<Transform>();
        Transform _parent;
        Vector3 _localPosition = Vector3.zero;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public Transform root { get { return null == _parent ? this : _parent.root; } }
        public int childCount { get { return _children.Count; } }
        public Transform GetChild(int index) { return _children[index]; }
        public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }
        public int GetSiblingIndex() { return null == _parent ? 0 : _parent._children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (null == _parent) return;
            _parent._children.Remove(this);
            _parent._children.Insert(Math.Max(0, Math.Min(index, _parent._children.Count)), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, _parent)) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            gameObject.ChangeActive(() =>
            {
                if (null != _parent) _parent._children.Remove(this);
                _parent = p;
                if (null != p) p._children.Add(this);
            });
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = null == p ? Vector3.one : p.lossyScale;
                _localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }
        static float Div(float a, float b) { return 0f == b ? a : a / b; }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t._children) if (c.name == part) { next = c; break; }
                if (null == next) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Quaternion rotation
        {
            get { return null == _parent ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = null == _parent ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 position
        {
            get { return null == _parent ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = null == _parent ? value : _parent.InverseTransformPoint(value); }
        }
        public Vector3 lossyScale
        {
            get { return null == _parent ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = _localRotation * Vector3.Scale(_localScale, p) + _localPosition;
            return null == _parent ? local : _parent.TransformPoint(local);
        }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = null == _parent ? p : _parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(_localRotation) * (local - _localPosition);
            return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, worldUp);
        }
    }

    // The host's side of the engine: it resets the world and runs frames with a chosen delta.
    public static class EngineLoop
    {
        static readonly List<Component> _startQueue = new List<Component>();
        static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();

        internal static void QueueStart(Component c) { _startQueue.Add(c); }
        internal static void QueueDestroy(Object obj, float at) { _destroyQueue.Add(new KeyValuePair<Object, float>(obj, at)); }

        // Destroys every object and starts the clock, screen and input afresh.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.All.ToArray())
            {
                if (null == go.transform.parent) go.DestroyNow();
            }
            GameObject.All.Clear();
            _startQueue.Clear();
            _destroyQueue.Clear();
            Time.Reset();
            Screen.SetResolution(1280, 720, false);
            Input.Reset();
            WWW.Reset();
        }

        // Destroys every object that was not kept with DontDestroyOnLoad, as loading a scene does.
        public static void LoadScene()
        {
            foreach (GameObject go in GameObject.All.ToArray())
            {
                if (null == go.transform.parent && !go._dontDestroyOnLoad) go.DestroyNow();
            }
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.All.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go._components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.enabled && mb._awoken && !mb._destroyed) list.Add(mb);
                }
            }
            return list;
        }

        static void RunStarts()
        {
            while (_startQueue.Count > 0)
            {
                Component[] queue = _startQueue.ToArray();
                _startQueue.Clear();
                foreach (Component c in queue)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (c._destroyed || null == mb || mb._started) continue;
                    if (!mb.isActiveAndEnabled)
                    {
                        _startQueue.Add(c);
                        continue;
                    }
                    mb._started = true;
                    mb.Invoke("Start", new object[0]);
                }
                if (_startQueue.TrueForAll(c => c._destroyed || !((MonoBehaviour)c).isActiveAndEnabled)) break;
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb._started && mb.isActiveAndEnabled) mb.Invoke(message, new object[0]);
            }
        }

        public static void Frame() { Frame(1f / 30f); }
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            RunStarts();
            // Only Update and LateUpdate are sent each frame; FixedUpdate, OnGUI and the other
            // player-loop callbacks that Unity calls never run in this stub.
            Send("Update");
            // Running skips disabled MonoBehaviours and inactive GameObjects, so their coroutines
            // pause and resume later; in Unity disabling the component leaves its coroutines
            // running and deactivating the GameObject stops them for good.
            foreach (MonoBehaviour mb in Running())
            {
                // Coroutines step right after Update, so one started in this frame's Update that
                // yields null runs again in the same frame, whereas Unity resumes it only after
                // the next frame's Update.
                foreach (Coroutine co in mb._coroutines.ToArray()) co.Step();
            }
            RunStarts();
            Send("LateUpdate");
            for (int i = 0; i < _destroyQueue.Count; i++)
            {
                KeyValuePair<Object, float> d = _destroyQueue[i];
                if (d.Value > Time.time) continue;
                _destroyQueue.RemoveAt(i--);
                d.Key._destroyPending = false;
                Object.DestroyImmediate(d.Key);
            }
        }

        public static void Frames(int count) { Frames(count, 1f / 30f); }
        public static void Frames(int count, float deltaTime)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }
    }
}
