// Stand-in for Unity's runtime services: the simulated clock (Time), logging (Debug), Application, Screen,
// Input (set by the host), SystemInfo and the script attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
        internal static void Advance(float delta)
        {
            unscaledDeltaTime = delta;
            unscaledTime += delta;
            deltaTime = delta * timeScale;
            time += deltaTime;
            frameCount++;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static partial class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }

        static void Write(LogType type, object message)
        {
            string text = null == message ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.RaiseLog(text, type);
        }
    }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get; set; }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        public static string version { get; set; } = "1.0.0";

        internal static void RaiseLog(string text, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (null != handler) handler(text, "", type);
        }
        public static void Quit() { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static float dpi { get { return 96f; } }
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    // Input as the host sets it: buttons, axes and the pointer, with Down/Up derived frame by frame.
    public static class Input
    {
        static readonly HashSet<int> _held = new HashSet<int>();
        static readonly HashSet<int> _heldLast = new HashSet<int>();
        static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _keysLast = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return 0; } }

        public static void SetMouseButton(int button, bool held)
        {
            if (held) _held.Add(button);
            else _held.Remove(button);
        }
        public static void SetAxis(string axisName, float value) { _axes[axisName] = value; }
        public static void SetKey(KeyCode key, bool held)
        {
            if (held) _keys.Add(key);
            else _keys.Remove(key);
        }

        public static bool GetMouseButton(int button) { return _held.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return _held.Contains(button) && !_heldLast.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return !_held.Contains(button) && _heldLast.Contains(button); }
        public static float GetAxis(string axisName)
        {
            float v;
            return _axes.TryGetValue(axisName, out v) ? v : 0f;
        }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static bool GetKey(KeyCode key) { return _keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key) && !_keysLast.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !_keys.Contains(key) && _keysLast.Contains(key); }

        internal static void BeginFrame() { }
        internal static void EndFrame()
        {
            _heldLast.Clear();
            _heldLast.UnionWith(_held);
            _keysLast.Clear();
            _keysLast.UnionWith(_keys);
        }
        internal static void Reset()
        {
            _held.Clear();
            _heldLast.Clear();
            _axes.Clear();
            _keys.Clear();
            _keysLast.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119 }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get; set; } = true;
        public static string deviceUniqueIdentifier { get; set; } = "stand-in-device";
        public static string deviceModel { get; set; } = "stand-in";
    }

    public static class Random
    {
        static System.Random _random = new System.Random();
        public static void InitState(int seed) { _random = new System.Random(seed); }
        public static float value { get { return (float)_random.NextDouble(); } }
        public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
    }

    public struct LayerMask
    {
        static readonly string[] _names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value;
        public static int NameToLayer(string layerName) { return Array.IndexOf(_names, layerName); }
        public static string LayerToName(int layer) { return layer >= 0 && layer < _names.Length ? _names[layer] : ""; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
}
