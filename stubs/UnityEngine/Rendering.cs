// Stand-in for Unity's rendering components: Camera (a perspective projection), Renderer and its kinds (visibility
// set by the host), Material, Shader, Texture, ParticleSystem, Animator and Canvas. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.All)
                {
                    if (go._destroyed || !go.activeInHierarchy || go.tag != "MainCamera") continue;
                    Camera c = go.GetComponent<Camera>();
                    if (null != c && c.enabled) return c;
                }
                return null;
            }
        }

        // Screen point of a world position: x, y in pixels from the bottom-left, z the depth along the view.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            // Unlike Unity's WorldToScreenPoint, which uses the camera's own projection and pixel
            // rectangle, this one always projects in perspective from fieldOfView onto the full
            // Screen size.
            float halfH = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
            float halfW = halfH * Screen.width / Screen.height;
            return new Vector3((0.5f + local.x / halfW * 0.5f) * Screen.width, (0.5f + local.y / halfH * 0.5f) * Screen.height, local.z);
        }
    }

    public partial class Renderer : Component
    {
        bool _isVisible;
        Material[] _materials = new Material[0];
        readonly HashSet<Material> _own = new HashSet<Material>();
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        // Set by the host (the camera's culling); a change sends OnBecameVisible/OnBecameInvisible.
        public bool isVisible
        {
            get { return _isVisible; }
            // Unity's isVisible has no setter. Here only a change made by the host sends a
            // message, and setting the same value again sends nothing.
            set
            {
                if (_isVisible == value) return;
                _isVisible = value;
                gameObject.SendMessage(value ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set { _materials = new Material[] { value }; }
        }
        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = (Material[])value.Clone(); }
        }
        // Like Unity, the first use gives the renderer its own copy: material of the first slot, materials of each.
        public Material material
        {
            get { return _materials.Length > 0 ? Own(0) : null; }
            set { sharedMaterial = value; _own.Add(value); }
        }
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < _materials.Length; i++) Own(i);
                return (Material[])_materials.Clone();
            }
            set { sharedMaterials = value; _own.UnionWith(value); }
        }
        Material Own(int i)
        {
            Material m = _materials[i];
            if (null != m && !_own.Contains(m)) _own.Add(_materials[i] = new Material(m) { name = m.name + " (Instance)" });
            return _materials[i];
        }
    }

    public class MeshRenderer : Renderer { }
    public partial class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] _positions = new Vector3[0];
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        /// <summary>
        /// Here the array's length becomes the point count. Unity's SetPositions fills only the
        /// first positionCount points, which must be set beforehand.
        /// </summary>
        public void SetPositions(Vector3[] positions) { _positions = (Vector3[])positions.Clone(); }
        public Vector3 GetPosition(int index) { return _positions[index]; }
        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class TrailRenderer : Renderer
    {
        public int clearCount { get; private set; }
        /// <summary>
        /// Clear only counts its calls in clearCount, a member Unity lacks. Unity's Clear removes
        /// the trail's points.
        /// </summary>
        public void Clear() { clearCount++; }
    }

    public partial class Material : Object
    {
        readonly Dictionary<int, object> _props = new Dictionary<int, object>();
        public Shader shader { get; set; }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = null == shader ? "" : shader.name;
        }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (KeyValuePair<int, object> p in source._props) _props[p.Key] = p.Value;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { _props[nameID] = value; }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        public float GetFloat(int nameID) { return Get(nameID, 0f); }
        public void SetInt(string name, int value) { SetFloat(name, value); }
        public void SetInt(int nameID, int value) { SetFloat(nameID, value); }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public int GetInt(int nameID) { return (int)GetFloat(nameID); }
        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
        public void SetColor(int nameID, Color value) { _props[nameID] = value; }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
        public Color GetColor(int nameID) { return Get(nameID, Color.white); }
        public void SetTexture(string name, Texture value) { _props[Shader.PropertyToID(name)] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(Shader.PropertyToID(name), null); }
        T Get<T>(int nameID, T fallback)
        {
            object v;
            return _props.TryGetValue(nameID, out v) && v is T t ? t : fallback;
        }
    }

    public partial class Shader : Object
    {
        static readonly Dictionary<string, Shader> _known = new Dictionary<string, Shader>();
        public bool isSupported { get; set; } = true;

        public Shader(string name)
        {
            this.name = name;
        }
        // Finds a shader by name: the ones the host or a loaded bundle made known.
        public static Shader Find(string name)
        {
            Shader s;
            // Only shaders passed to Register are found here. Unity's Find also finds the shaders
            // included in the build.
            return _known.TryGetValue(name, out s) && s ? s : null;
        }
        public static void Register(Shader shader) { _known[shader.name] = shader; }
        static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            int id;
            if (!_ids.TryGetValue(name, out id)) _ids[name] = id = _ids.Count + 1;
            return id;
        }
    }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public partial class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
        public float playbackSpeed { get; set; } = 1f;
    }

    public partial class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public partial class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
    }
}
