/*
 * Reads the bundle file lists, the UI dependency table and the platform manifest synchronously and
 * passes them to AssetInfo, then preloads two groups of bundles and finally calls the caller's
 * callback. For the dependency table and the manifest, a copy under Define.persistentPath is used
 * when it exists, otherwise the one under Define.streamAbFilePath. Load, GetAsset, GetAllAssets,
 * Unload and GetProgress map a short url through ParseUrl and work on the AssetInfo for the
 * resulting bundle name. LoadAsset is a separate path that fetches any url with WWW on a coroutine
 * run by Main.Instance.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;

public class CSResourceManager
{
	/// <summary>
	/// Loaded first by Init; the second group starts only after every entry here has reported back.
	/// </summary>
	private static List<string> FIRST_PRELOAD_ASSETS = new List<string>()
		{
			"font/fzhtjw",
			"shaders.shader",
			"uishaders"
		};
	private static List<string> SECOND_PRELOAD_ASSETS = new List<string>()
		{
			"prefab/ui/wndloading"
		};
		
	/// <summary>
	/// Memo of short url to bundle file name, filled lazily by ParseUrl and never cleared.
	/// </summary>
	private static Dictionary<string, string> _urlMap = new Dictionary<string, string>();
	
	/// <summary>
	/// Appends the bundle extension and caches the result, e.g. "uishaders" becomes "uishaders.ab";
	/// repeated calls return the cached string.
	/// </summary>
	private static string ParseUrl(string url){
		if(!_urlMap.ContainsKey(url)){
			_urlMap.Add(url, url + ".ab");
		}
		return _urlMap[url];
	}
	
    /// <summary>
    /// All metadata steps run synchronously in this order; only the preload at the end is
    /// asynchronous, and callback fires once the last second-group asset arrives.
    /// </summary>
    public static void Init(Action callback){
        Dictionary<string, ABFileInfo> _resFilelistMap = null, _hotresFilelistMap = null;
        AssetBundle ab = null;

        // 加载热更新filelist
        var hotFilelistPath = Define.persistentPath + "filelist";
        // The hot-update file list is optional: without it an empty map is passed, and only the
        // shipped list describes the bundles.
        if (IOUtil.IsFileExists(hotFilelistPath)) {
            ab = LoadAssetBundleSync(hotFilelistPath);
            TextAsset textAssetHot = ab.LoadAllAssets()[0] as TextAsset;
            _hotresFilelistMap = ParseText2FilelistMap(textAssetHot.text);
            ab.Unload(true);
        } else {
            _hotresFilelistMap = new Dictionary<string, ABFileInfo>();
        }

        // 加载initresource/filelist
        ab = LoadAssetBundleSync(Define.streamAbFilePath + "filelist");
        TextAsset textAsset = ab.LoadAllAssets()[0] as TextAsset;
        // Each metadata bundle holds a single TextAsset, read as the first loaded asset; its text
        // is parsed before Unload(true) destroys the asset.
        _resFilelistMap = ParseText2FilelistMap(textAsset.text);
        ab.Unload(true);

        // 压入filelist
        AssetInfo.InitFilelist(_resFilelistMap, _hotresFilelistMap);


        // 加载UI资源依赖关系
        var uiDependenceAbFilePath = Define.persistentPath + "uidependencies.ab";
        // Falls back to the shipped dependency table when no downloaded copy exists.
        if (!IOUtil.IsFileExists(uiDependenceAbFilePath)) {
            uiDependenceAbFilePath = Define.streamAbFilePath + "uidependencies.ab";
        }
        ab = LoadAssetBundleSync(uiDependenceAbFilePath);
        TextAsset uiDependenceTextAsset = ab.LoadAllAssets()[0] as TextAsset;
        Dictionary<string, string[]> uiDependenceDic = ParseText2DependenceMap(uiDependenceTextAsset.text);
        ab.Unload(true);
        AssetInfo.InitAllUIDirectDependencies(uiDependenceDic);

        var abFileName = Define.PLATFORM_NAME;
        string abFilePath = Define.persistentPath + abFileName;
        if (!IOUtil.IsFileExists(abFilePath)) {
            abFilePath = Define.streamAbFilePath + abFileName;
        }
        ab = LoadAssetBundleSync(abFilePath);
        // The manifest is handed to AssetInfo before the bundle is unloaded, because Unload(true)
        // also destroys objects loaded from it.
        AssetBundleManifest manifest = ab.LoadAsset<AssetBundleManifest>("assetBundleManifest");
        AssetInfo.InitAllDirectDependencies(manifest);
        ab.Unload(true);

		// Counts loaded callbacks; callback runs when the count equals
		// SECOND_PRELOAD_ASSETS.Count, e.g. after the single "prefab/ui/wndloading" load.
		int secondPreloadedAssetCount = 0;
		Action<UnityEngine.Object> secondPreloadAssetLoaded = delegate(UnityEngine.Object o) {
			secondPreloadedAssetCount ++;
			if(secondPreloadedAssetCount == SECOND_PRELOAD_ASSETS.Count){
				callback();
			}
			};
		int firstPreloadAssetCount = 0;
		// Closure counter shared by all first-group loads; reaching FIRST_PRELOAD_ASSETS.Count
		// (three here) starts the second group.
		Action<UnityEngine.Object> firstPreloadAssetLoaded = delegate(UnityEngine.Object o) {
			firstPreloadAssetCount ++;
			if(firstPreloadAssetCount == FIRST_PRELOAD_ASSETS.Count){
				for(int j = 0; j < SECOND_PRELOAD_ASSETS.Count; j ++){
					Load(SECOND_PRELOAD_ASSETS[j], secondPreloadAssetLoaded);
				}
			}
		};
		// 加载基础资源包
		for(int i = 0; i < FIRST_PRELOAD_ASSETS.Count; i ++){
			// Each call registers the same counting delegate on its own AssetInfo before loading
			// starts.
			Load(FIRST_PRELOAD_ASSETS[i], firstPreloadAssetLoaded);
		}
    }

    public static AssetBundle LoadAssetBundleSync(string path){
        return AssetBundle.LoadFromFile(path);
    }
    
    /// <summary>
    /// 单纯的下载资源(不能用作保存啊大文件)
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callback"></param>
    public static void LoadAsset(string url, System.Action<WWW> callback){
		Main.Instance.StartCoroutine(LoadAssetCo(url, callback));
	}
	
	/// <summary>
	/// With a null callback the request is never sent. On error the message is logged and the
	/// callback receives null.
	/// </summary>
	static IEnumerator LoadAssetCo(string url, System.Action<WWW> callback)
	{
		if(callback == null){
			yield break;
		}
		
		var w = new WWW(url);
		yield return w;
		
		if(w.error != null){
			Debugger.LogError(w.error);
			w.Dispose();
			callback(null);
			yield break;	
		}
		
		// The WWW is disposed right after the callback returns, so the callback must copy any data
		// it needs before returning.
		callback(w);
		w.Dispose();	
	}
    
    /// <summary>
    /// 加载资源
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callback"></param>
    public static void Load(string url, System.Action<UnityEngine.Object> callback, string assetName = ""){
		// Fetches or creates the AssetInfo for the bundle, queues the callback for assetName, then
		// starts loading.
		var ai = AssetInfo.GetAssetInfo(ParseUrl(url));
		ai.AddCallback(callback, assetName);
		ai.BeginLoad();
	}
	
    public static void Load(string url, System.Action<Dictionary<string, UnityEngine.Object>> callback){
		var ai = AssetInfo.GetAssetInfo(ParseUrl(url));
		ai.AddCallback(callback);
		ai.BeginLoad();	
	}
	
	/// <summary>
	/// Looks up with false as the second argument; a null AssetInfo yields null instead of starting
	/// a load.
	/// </summary>
	public static UnityEngine.Object GetAsset(string url, string assetName = ""){
		var ai = AssetInfo.GetAssetInfo(ParseUrl(url), false);
		if(ai == null){
			return null;
		}
		return ai.GetAsset(assetName);
	}
    
	public static Dictionary<string, UnityEngine.Object> GetAllAssets(string url){
		var ai = AssetInfo.GetAssetInfo(ParseUrl(url), false);
		if(ai == null){
			return null;
		}
		return ai.GetAllAsset();
	}

	public static Material GetETCMat(string texName, string shaderName){
		return AssetInfo.GetETCMat(texName, shaderName);
	}

	/// <summary>
	/// 返回引用计数,如果资源已经卸载完则返回-1
	/// </summary>
	/// <param name="url">Path.</param>
	public static int Unload(string url){
		// The url is converted first so the cached bundle name is what AssetInfo is looked up by.
		url = ParseUrl(url);
		var ai = AssetInfo.GetAssetInfo(url, false);
		if(ai != null){
			ai.Dispose();
			// The reference count is read after Dispose, so the value reflects this release; -1
			// means no AssetInfo existed.
			return ai.Ref();
		}
		return -1;
	}
	
	public static float GetProgress(string url){
		var ai = AssetInfo.GetAssetInfo(ParseUrl(url));
		if(ai == null){
			return 0;
		}
		return ai.TotalProgress();
	}

	public static Shader GetShader(string shaderName){
		return AssetInfo.GetShader (shaderName);
	}

    // 强制垃圾回收
    public static void GCCollect(){
        float time = Time.realtimeSinceStartup;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        // Logs the elapsed real time in seconds for the unload plus collection.
        Debugger.Log("强制垃圾回收用时: " + (Time.realtimeSinceStartup - time));
    }

    /// <summary>
    /// Parses lines of the form key=crc,size, e.g. "a.ab=123,456\nb.ab=7,8" gives two entries; the
    /// last line may lack a trailing newline.
    /// </summary>
    private static Dictionary<string, ABFileInfo> ParseText2FilelistMap(string text){
        var retDic = new Dictionary<string, ABFileInfo>();
        int startIndex = 0;
        string resKey = null;
        long resCrc = 0;
        int resSize = 0;
        for (int i = 0; i < text.Length; i++) {
            if (text[i] == '=') {
                resKey = text.Substring(startIndex, i - startIndex);
                startIndex = i + 1;
            } else if (text[i] == ',') {
                string crcStr = text.Substring(startIndex, i - startIndex);
                resCrc = StringUtil.Str2Long(crcStr);
                startIndex = i + 1;
            } else if (text[i] == '\n') {
                string sizeStr = text.Substring(startIndex, i - startIndex);
                resSize = StringUtil.Str2Int(sizeStr);
                startIndex = i + 1;
                ABFileInfo val = new ABFileInfo();
                val._crc = resCrc;
                val._size = resSize;
                // Dictionary.Add throws if the same key appears twice; empty text returns an empty
                // map.
                retDic.Add(resKey, val);
            } else if (i == text.Length - 1) {
                string sizeStr = text.Substring(startIndex, i - startIndex + 1);
                resSize = StringUtil.Str2Int(sizeStr);
                ABFileInfo val = new ABFileInfo();
                val._crc = resCrc;
                val._size = resSize;
                retDic.Add(resKey, val);
            }
        }
        return retDic;
    }

    /// <summary>
    /// Parses lines of the form key, tab, then comma-separated dependencies, e.g.
    /// "ui/a\tx,y\nui/b\tz" gives ui/a to [x, y] and ui/b to [z].
    /// </summary>
    private static Dictionary<string, string[]> ParseText2DependenceMap(string text){
        var retDic = new Dictionary<string, string[]>();
        int startIndex = 0;
        string key = null;
        List<string> valList = new List<string>();
        for (int i = 0; i < text.Length; i++) {
            if (text[i] == '\t') {
                key = text.Substring(startIndex, i - startIndex);
                startIndex = i + 1;
            } else if (text[i] == ',') {
                valList.Add(text.Substring(startIndex, i - startIndex));
                startIndex = i + 1;
            } else if (text[i] == '\n') {
                valList.Add(text.Substring(startIndex, i - startIndex));
                // ToArray copies the list, so clearing valList for the next line leaves the stored
                // array intact.
                retDic.Add(key, valList.ToArray());
                valList.Clear();
                startIndex = i + 1;
            } else if (i == text.Length - 1) {
                valList.Add(text.Substring(startIndex, i - startIndex + 1));
                retDic.Add(key, valList.ToArray());
                valList.Clear();
            }
        }
        return retDic;
    }
}
