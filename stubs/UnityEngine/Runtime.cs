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
        /// <summary>
        /// This is simulated time: it equals unscaledTime and moves only when the host calls
        /// Advance, whereas Unity's counts real seconds since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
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
            // Unlike Unity, deltaTime has no maximum step here, so a long host step passes through
            // whole.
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
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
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

        internal static void RaiseLog(string text, LogType type)
        {
            LogCallback handler = logMessageReceived;
            // The stack trace is always empty here, while Unity passes the stack trace of the
            // logging call.
            if (null != handler) handler(text, "", type);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    // Input as the host sets it: held mouse buttons and axes.
    public static class Input
    {
        static readonly HashSet<int> _held = new HashSet<int>();
        static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static void SetMouseButton(int button, bool held)
        {
            if (held) _held.Add(button);
            else _held.Remove(button);
        }
        public static void SetAxis(string axisName, float value) { _axes[axisName] = value; }

        public static bool GetMouseButton(int button) { return _held.Contains(button); }
        /// <summary>
        /// An axis that was never set gives 0 here, while Unity throws for an axis not set up in
        /// its input settings.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float v;
            return _axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        internal static void Reset()
        {
            _held.Clear();
            _axes.Clear();
        }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get; set; } = true;
    }

    public static class Random
    {
        static System.Random _random = new System.Random();
        /// <summary>
        /// This never reaches 1 here, while Unity's value and its float Range both include their
        /// upper bound.
        /// </summary>
        public static float value { get { return (float)_random.NextDouble(); } }
        public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
    }

    public struct LayerMask
    {
        static readonly string[] _names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value;
        public static int NameToLayer(string layerName) { return Array.IndexOf(_names, layerName); }
        public static implicit operator int(LayerMask mask) { return mask.value; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
