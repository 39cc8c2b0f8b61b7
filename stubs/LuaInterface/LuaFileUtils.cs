// Stand-in for tolua's LuaFileUtils: finds scripts for DoFile and require, in the search bundles when
// beZip is on (their scripts are copied out, since the caller unloads a bundle at once), else under
// LuaConst's folders.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LuaInterface
{
    public class LuaFileUtils
    {
        private static LuaFileUtils _instance;
        public bool beZip = false;
        private readonly Dictionary<string, byte[]> _bundleFiles = new Dictionary<string, byte[]>();

        public static LuaFileUtils Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new LuaFileUtils();
                }
                return _instance;
            }
            set { _instance = value; }
        }

        public void AddSearchBundle(AssetBundle bundle)
        {
            foreach (Object asset in bundle.LoadAllAssets())
            {
                if (asset is TextAsset text)
                {
                    _bundleFiles[Key(asset.name)] = text.bytes;
                }
            }
        }

        // The script's bytes (fileName ends in .lua), or null when there is none.
        public byte[] ReadFile(string fileName)
        {
            if (!beZip)
            {
                foreach (string dir in new string[] { LuaConst.luaDir, LuaConst.toluaDir })
                {
                    string path = Path.Combine(dir, fileName);
                    if (File.Exists(path))
                    {
                        return File.ReadAllBytes(path);
                    }
                }
                return null;
            }
            string key = Key(fileName);
            foreach (KeyValuePair<string, byte[]> file in _bundleFiles)
            {
                if (file.Key == key || file.Key.EndsWith("/" + key))
                {
                    return file.Value;
                }
            }
            return null;
        }

        // "HotUpdate/HotUpdateMain.lua" and a bundle's "hotupdate/hotupdatemain.lua.bytes" alike.
        private static string Key(string name)
        {
            name = name.Replace('\\', '/').ToLowerInvariant();
            name = name.EndsWith(".bytes") ? name.Substring(0, name.Length - 6) : name;
            return name.EndsWith(".lua") ? name.Substring(0, name.Length - 4) : name;
        }
    }
}
