// Stand-in for Unity's Object.Instantiate: a deep clone of a GameObject hierarchy with its components' fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        public static T Instantiate<T>(T original) where T : Object
        {
            Component comp = original as Component;
            // A null original, or one that is neither a component nor a game object, ends in a
            // NullReferenceException further down, while Unity clones any Object and throws
            // ArgumentException for null.
            GameObject src = null == comp ? original as GameObject : comp.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = GameObject.CloneTree(src, null, map);
            clone.transform.position = src.transform.position;
            clone.transform.rotation = src.transform.rotation;
            foreach (KeyValuePair<Object, Object> p in map)
            {
                if (p.Key is Component c) CopyFields(c, (Component)p.Value, map);
            }
            clone.SetActive(src.activeSelf);
            return (T)map[original];
        }

        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Engine components keep all their state; scripts only their serialized fields (public or [SerializeField]).
        // References to objects inside the cloned hierarchy are remapped to their clones.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
            for (Type t = src.GetType(); t != typeof(Transform) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = null != t.Namespace && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (engine || (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)))))
                    {
                        f.SetValue(dst, Remap(f.GetValue(src), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object clone;
            if (value is Object o) return map.TryGetValue(o, out clone) ? clone : o;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other reference values, such as instances of serializable classes, stay shared with
            // the original, whereas Unity's serialized copy gives the clone its own instances.
            return value;
        }
    }

    public sealed partial class GameObject
    {
        // Builds the clone inactive, so nothing wakes before every field is copied.
        internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(null == parent ? src.name + "(Clone)" : src.name, src.transform.GetType());
            go._activeSelf = null != parent && src._activeSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            Transform t = go.transform;
            map[src.transform] = t;
            t.SetParent(parent, false);
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            foreach (Component c in src._components)
            {
                if (c is Transform || c._destroyed) continue;
                map[c] = go.AddComponentInternal((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in src.transform._children) CloneTree(child.gameObject, t, map);
            return go;
        }
    }
}
