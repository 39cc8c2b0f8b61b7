// Stand-in for Unity's assets: AssetBundle (a zip archive, one asset per entry), AssetBundleManifest, AssetBundleRequest,
// WWW over file:// and jar:file:// URLs, Resources (a folder the host sets), the Application paths, TextAsset,
// Texture2D and Sprite. A .png asset is a blank texture of the size its header declares; nothing is decoded.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static partial class Application
    {
        static readonly string _root = Path.Combine(Path.GetTempPath(), "unity-stand-in-" + Environment.ProcessId);
        // The installed package folder (an apk's contents on Android); the host sets it.
        public static string dataPath { get; set; } = Path.Combine(_root, "package");
        public static string persistentDataPath { get; set; } = Path.Combine(_root, "persistent");
        public static string streamingAssetsPath { get { return "jar:file://" + dataPath + "!/assets"; } }

        // A path or file URL as a file path: `<dataPath>!assets/x` and `jar:file://<dataPath>!/assets/x` mean `<dataPath>/assets/x`.
        internal static string FilePath(string pathOrUrl)
        {
            string path = pathOrUrl.StartsWith("jar:") ? pathOrUrl.Substring(4) : pathOrUrl;
            path = path.StartsWith("file://") ? path.Substring(7) : path;
            return path.Replace("!/assets/", "/assets/").Replace("!assets/", "/assets/");
        }
    }

    public class AssetBundle : Object
    {
        readonly List<Object> _assets = new List<Object>();

        public static AssetBundle LoadFromFile(string path)
        {
            string file = Application.FilePath(path);
            if (!File.Exists(file))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return LoadFromMemory(File.ReadAllBytes(file));
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            AssetBundle bundle = new AssetBundle();
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (entry.FullName.EndsWith("/")) continue;
                        MemoryStream data = new MemoryStream();
                        using (Stream s = entry.Open()) s.CopyTo(data);
                        bundle.MakeAssets(entry.FullName, data.ToArray());
                    }
                }
            }
            catch (InvalidDataException)
            {
                Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
                return null;
            }
            return bundle;
        }

        public Object[] LoadAllAssets()
        {
            return _assets.ToArray();
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            foreach (Object o in _assets)
            {
                if (o.name == name && o is T t) return t;
            }
            return null;
        }

        public AssetBundleRequest LoadAllAssetsAsync()
        {
            return new AssetBundleRequest(LoadAllAssets());
        }

        // With true, the assets made from the bundle are destroyed too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in _assets) DestroyImmediate(o, true);
            }
            _destroyed = true;
        }

        // The assets are made when the bundle loads: a .png entry gives its Texture2D, then a Sprite over it with the same name.
        void MakeAssets(string entry, byte[] data)
        {
            string ext = Path.GetExtension(entry).ToLowerInvariant();
            string name = entry.Substring(0, entry.Length - ext.Length);
            Object asset;
            if ("assetBundleManifest" == entry)
            {
                asset = new AssetBundleManifest(Encoding.UTF8.GetString(data));
            }
            else if (".shader" == ext)
            {
                Shader shader = new Shader(name);
                Shader.Register(shader);
                asset = shader;
            }
            else if (".prefab" == ext)
            {
                GameObject go = new GameObject(name);
                // A prefab is an asset, not a scene object.
                GameObject.All.Remove(go);
                asset = go;
            }
            else if (".png" == ext)
            {
                // IHDR: width and height, big-endian, at bytes 16 and 20.
                Texture2D tex = new Texture2D(ReadInt(data, 16), ReadInt(data, 20));
                tex.name = name;
                _assets.Add(tex);
                asset = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            else
            {
                asset = new TextAsset(data);
            }
            asset.name = name;
            _assets.Add(asset);
        }

        static int ReadInt(byte[] b, int i)
        {
            return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
        }
    }

    // Lines `bundle:dep1,dep2`.
    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> _deps = new Dictionary<string, string[]>();

        internal AssetBundleManifest(string text)
        {
            foreach (string line in text.Split('\n'))
            {
                string[] parts = line.Trim().Split(':');
                if ("" == parts[0]) continue;
                _deps[parts[0]] = parts.Length < 2 ? new string[0] : parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries);
            }
        }

        public string[] GetAllAssetBundles()
        {
            return new List<string>(_deps.Keys).ToArray();
        }

        public string[] GetDirectDependencies(string assetBundleName)
        {
            string[] deps;
            return _deps.TryGetValue(assetBundleName, out deps) ? (string[])deps.Clone() : new string[0];
        }
    }

    // Bundles are read whole into memory, so a request is done when made.
    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object[] assets)
        {
            allAssets = assets;
        }
        public Object[] allAssets { get; private set; }
    }

    // Reads the whole file when made; any URL but file:// and jar:file:// ends in an error.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        // As in Unity, a bundle file still loaded (not unloaded) can't be loaded again.
        static readonly Dictionary<string, AssetBundle> _loaded = new Dictionary<string, AssetBundle>();
        AssetBundle _assetBundle;
        readonly string _file;

        public WWW(string url)
        {
            string file = _file = Application.FilePath(url);
            if (!url.StartsWith("file://") && !url.StartsWith("jar:file://"))
            {
                error = "Unsupported URL: " + url;
            }
            else if (!File.Exists(file))
            {
                error = "Couldn't open file " + file;
            }
            else
            {
                bytes = File.ReadAllBytes(file);
            }
        }

        public string error { get; private set; }
        public float progress { get { return 1f; } }
        public override bool keepWaiting { get { return false; } }
        public byte[] bytes { get; private set; }
        public AssetBundle assetBundle
        {
            get
            {
                if (null == _assetBundle && null != bytes)
                {
                    AssetBundle loaded;
                    if (_loaded.TryGetValue(_file, out loaded) && loaded)
                    {
                        Debug.LogError("The AssetBundle '" + _file + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                        return null;
                    }
                    _assetBundle = _loaded[_file] = AssetBundle.LoadFromMemory(bytes);
                }
                return _assetBundle;
            }
        }
        public void Dispose() { }
        internal static void Reset() { _loaded.Clear(); }
    }

    public static class Resources
    {
        // The folder Resources.Load reads (`<root>/<name>.*`); the host sets it.
        public static string root { get; set; }

        public static Object Load(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
            if (0 == files.Length) return null;
            TextAsset asset = new TextAsset(File.ReadAllBytes(files[0]));
            asset.name = Path.GetFileName(path);
            return asset;
        }

        // Frees an asset's data: the object counts as destroyed afterwards.
        public static void UnloadAsset(Object assetToUnload)
        {
            Object.DestroyImmediate(assetToUnload, true);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }

    public class TextAsset : Object
    {
        internal TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }
        public byte[] bytes { get; private set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public partial class Texture2D : Texture
    {
        Color32[] _pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color32[width * height];
        }
        public void SetPixels32(Color32[] colors) { _pixels = (Color32[])colors.Clone(); }
        public Color32[] GetPixels32() { return (Color32[])_pixels.Clone(); }
        // Uploads to the GPU in Unity; nothing to do here.
        public void Apply() { }
    }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }
}
