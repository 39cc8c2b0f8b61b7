// Stand-in for Unity's GameObject.GetComponentsInChildren(list), lightmap settings and renderer lightmap fields, AudioClip's sample data, Debug.DrawLine (printed),
// SkinnedMeshRenderer's bones, AnimatorUtility.OptimizeTransformHierarchy, and the UnityEngine.Rendering namespace LuaHelper names.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum LightmapsMode { NonDirectional = 0, CombinedDirectional = 1 }

    public sealed class LightmapData
    {
        public Texture2D lightmapLight { get; set; }
    }

    public static class LightmapSettings
    {
        static LightmapData[] _lightmaps = new LightmapData[0];
        public static LightmapsMode lightmapsMode { get; set; }
        // Setting null clears the scene's lightmaps.
        public static LightmapData[] lightmaps
        {
            get { return _lightmaps; }
            set { _lightmaps = value ?? new LightmapData[0]; }
        }
    }

    public partial class Renderer
    {
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
    }

    public sealed partial class GameObject
    {
        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }
    }

    public partial class SkinnedMeshRenderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
    }

    // Sample data is interleaved: one value per channel for each of the clip's samples.
    public sealed class AudioClip : Object
    {
        float[] _data;
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, _data = new float[lengthSamples * channels] };
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            Array.Copy(data, 0, _data, offsetSamples * channels, Math.Min(data.Length, _data.Length - offsetSamples * channels));
            return true;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            Array.Copy(_data, offsetSamples * channels, data, 0, Math.Min(data.Length, _data.Length - offsetSamples * channels));
            return true;
        }
    }

    public static partial class Debug
    {
        // Nothing is drawn: the segment, its colour and duration are printed.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "DrawLine ({0:F3}, {1:F3}, {2:F3}) -> ({3:F3}, {4:F3}, {5:F3}) {6} {7}s",
                start.x, start.y, start.z, end.x, end.y, end.z, color, duration));
        }
    }

    public static class AnimatorUtility
    {
        // Keeps the objects carrying components (and the exposed ones) as direct children of go, removes the bare
        // skeleton below it and empties the skinned renderers' bones, as the engine then skins internally.
        public static void OptimizeTransformHierarchy(GameObject go, string[] exposedTransforms)
        {
            Transform root = go.transform;
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                if (t != root && (t.GetComponents<Component>().Length > 1 || Array.IndexOf(exposedTransforms, t.name) >= 0))
                {
                    t.SetParent(root, true);
                }
            }
            foreach (Transform t in root)
            {
                if (t.GetComponents<Component>().Length == 1 && Array.IndexOf(exposedTransforms, t.name) < 0)
                {
                    Object.DestroyImmediate(t.gameObject);
                }
            }
            foreach (SkinnedMeshRenderer smr in go.GetComponentsInChildren<SkinnedMeshRenderer>(true))
            {
                smr.bones = new Transform[0];
            }
        }
    }
}

namespace UnityEngine.Rendering
{
}
