/*
 * Loads asset bundles by relative url, caches them and unloads them by reference count.
 * GetAssetInfo creates one AssetInfo per url. Its constructor reads DIRECT_DEPENDENCIES_MAP and
 * flattens the dependencies recursively, so the dependency and file-list initialisers must run
 * before the first lookup. BeginLoad queues the asset and its not-yet-loaded dependencies as one
 * group, and TryLoad starts LoadCo coroutines for entries whose direct dependencies are done,
 * within MAX_LOADING_NUM. LoadCo hands each result to OnAssetLoaded, which fills the asset map,
 * runs callbacks on the loading parent and schedules another TryLoad. GetAsset and Dispose move
 * the counts of an asset and all its dependencies, and a count reaching zero releases them.
 */
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
public class AssetInfo
{
    // loading url now
    static int LOADING_NUM = 0;
    /// <summary>
    /// Cap on concurrent LoadCo coroutines that TryLoad checks. Retried failures are started before
    /// that check, so the running count can go past it.
    /// </summary>
    static int MAX_LOADING_NUM = 5;
    // load failed times
    const int MAX_LOAD_FAILED_TIMES = 3;
    static AssetBundleManifest ASSET_BUNDLE_MANIFEST;
    // waitting AssetInfo list list
    static List<List<AssetInfo>> WAITTING_ASSET_INFO_LIST_LIST = new List<List<AssetInfo>>();
    /// <summary>
    /// Registry holding one AssetInfo per url. Only GetAssetInfo with autoCreate adds to it.
    /// </summary>
    static Dictionary<string, AssetInfo> ASSET_INFO_MAP = new Dictionary<string, AssetInfo>();
    // load failed assetInfo callback list
    static List<AssetInfo> LOAD_FAILED_LIST = new List<AssetInfo>();
    // shared shader url
    const string SHADER_URL = "shaders.shader.ab";
    /// <summary>
    /// GetShader looks in SHADER_URL first and falls back to this bundle.
    /// </summary>
    const string UI_SHADER_URL = "uishaders.ab";
    
    // asset 不再视作AssetInfo
    // container , containter 的 dependencies 包括 asset
    // asset , asset.dependencies 为空
    // ui , ui.dependencies 对应值
    // atlas , ""
    // sprite , 不生成
    // font , ""
    // video , ""
    // mat , mat的dependencies 需要写死
    // scene , scene的dependencies 需要写死
    enum AssetType
    {
        unknow,
        uiPrefab,
        scene,
        effect,
        mat,
        roleTex,
        singleTexSprite,
        sprite,
        etc,
        atlas,
        keep,
        sound,
        bmFont,
        other = 999,
    }

    /// <summary>
    /// BeginLoad starts a load only from init or unloaded. invalid is set after
    /// MAX_LOAD_FAILED_TIMES failures, and progress and dependency checks count it as finished.
    /// </summary>
    enum AssetInfoState
    {
        invalid = 0,
        init = 1,
        loading = 2,
        loaded = 3,
        unloaded = 4,
    }
    // keep files in memory
    static HashSet<string> KEEP_AB_MAP = new HashSet<string>() { SHADER_URL, "font/fzhtjw.ab", UI_SHADER_URL};

    // Key : shaderName
    static Dictionary<string, Dictionary<string, Material>> ETC_MAT_MAP = new Dictionary<string, Dictionary<string, Material>>();
    /// <summary>
    /// Holds alpha textures from atlas bundles, keyed by texture name minus its first nine
    /// characters. GetETCMat looks them up by the name of a sprite's texture.
    /// </summary>
    static Dictionary<string, Texture2D> ETC_ALPHA_TEX_MAP = new Dictionary<string, Texture2D>();
    // Key : fileName
    static Dictionary<string, ABFileInfo> PERSISTENT_FILILIST_MAP = new Dictionary<string, ABFileInfo>();
    /// <summary>
    /// InitFilelist replaces this map. LoadCo consults only PERSISTENT_FILILIST_MAP and reads every
    /// other url from the stream location.
    /// </summary>
    static Dictionary<string, ABFileInfo> STREAM_FILELIST_MAP = new Dictionary<string, ABFileInfo>();

    // Key ： fileName，Value : 直接依赖数组
    static Dictionary<string, string[]> DIRECT_DEPENDENCIES_MAP = null;
    /// <summary>
    /// Key in ASSET_INFO_MAP and DIRECT_DEPENDENCIES_MAP. LoadCo prefixes it with the persistent or
    /// stream base.
    /// </summary>
    string _url;
    /// <summary>
    /// Set only while LoadCo is running. Progress reads it, and Release disposes it when an unload
    /// happens mid-load.
    /// </summary>
    WWW _w3;
    /// <summary>
    /// Null when the url has no entry in DIRECT_DEPENDENCIES_MAP, and IsDirectDependenciesLoaded
    /// then treats the asset as ready.
    /// </summary>
    List<AssetInfo> _directDependencies;
    /// <summary>
    /// Transitive dependencies without duplicates, in depth-first discovery order. Reference
    /// counts, loading counts and group scheduling all fan out over this list.
    /// </summary>
    List<AssetInfo> _allDependencieList;
    /// <summary>
    /// Mirror of _allDependencieList, used only to skip urls already collected.
    /// </summary>
    Dictionary<string, AssetInfo> _allDependenceMap;
    AssetBundleRequest _assetBundleRequest;

    // if _loadingRef >1, means which the related asset bundle is loading
    int _loadingRef = 0;
    // if _ref>1, means some asset is used. if _ref ==0, means which related asset bundle can be unloaded from memory periodically
    int _ref = 0;
    // if current AssetInfo is parent in single loading process, just parent handle the assets callback,others do not.
    bool _isLoadingParent = false;
    /// <summary>
    /// Whole-map callbacks queued while the asset is not loaded. Only the loading parent flushes
    /// them in OnAssetLoaded.
    /// </summary>
    List<System.Action<Dictionary<string, Object>>> _callbackAllList;
    /// <summary>
    /// Per-name callbacks. The empty name stands for the main asset.
    /// </summary>
    Dictionary<string, List<System.Action<Object>>> _callbackMap;
    /// <summary>
    /// For uiPrefab this is the last GameObject kept from the bundle. For other types it is the
    /// first kept object.
    /// </summary>
    Object _mainAsset;
    AssetType _assetType;
    Dictionary<string, Object> _assetMap;
    // HashSet有初始化开销,所以只有动态资源才创造
    HashSet<int> _assetHashCodeMap;
    AssetInfoState _state;
    /// <summary>
    /// Kept open after loading for keep, sprite, mat and effect types. Other types drop it in
    /// DealWithTempAsset once their loading count returns to zero.
    /// </summary>
    AssetBundle _assetBundle;
    int _loadFailedTimes = 0;
    // 标记是否需要解压(unity4 的ab需要解压)
    bool _isUnity4Packed = false;

    /// <summary>
    /// The constructor builds dependency instances through GetAssetInfo before this instance enters
    /// ASSET_INFO_MAP, so the whole dependency tree exists by the time it returns.
    /// </summary>
    AssetInfo(string url)
    {
        _url = url;
        GenerateDirectDependencies();
        // 所有的依赖递归上去
        CollectAllDependencies(this);
        _assetType = GetAssetType(_url);
        _isUnity4Packed = CheckIsUnity4Packed(_assetType);
        _state = AssetInfoState.init;
    }

    /// <summary>
    /// 一次性收集所有的依赖
    /// </summary>
    /// <param name="assetInfo"></param>
    void CollectAllDependencies(AssetInfo assetInfo)
    {
        // A leaf adds nothing. If the root itself has no direct dependencies, both collections
        // stay null.
        if (null == assetInfo._directDependencies)
        {
            return;
        }

        if (null == _allDependencieList)
        {
            _allDependencieList = new List<AssetInfo>();
            _allDependenceMap = new Dictionary<string, AssetInfo>();
        }

        var list = assetInfo._directDependencies;
        if (null != list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                var childAssetInfo = assetInfo._directDependencies[i];
                var url = childAssetInfo._url;
                // Diamond dependencies are visited once, because a url already in the map is
                // neither added again nor descended into. Example: A→B, A→C, B→C yields the list
                // [B, C]: B is added, its recursion adds C, and then A's own C is skipped.
                if (false == _allDependenceMap.ContainsKey(url))
                {
                    _allDependenceMap.Add(url, childAssetInfo);
                    _allDependencieList.Add(childAssetInfo);
                    CollectAllDependencies(childAssetInfo);
                }

            }
        }
    }
    /// <summary>
    /// Coroutine for one bundle. It counts itself in LOADING_NUM for its whole life and decrements
    /// the count on both the failure and success exits.
    /// </summary>
    static IEnumerator LoadCo(AssetInfo assetInfo)
    {
        LOADING_NUM++;
        
        var url = assetInfo._url;
        // The persistent map holds only urls that are new or whose crc differs from the packaged
        // copy.
        if (PERSISTENT_FILILIST_MAP.ContainsKey(url))
        {
            url = Define.persistentUrl + url;
        }
        else
        {
            url = Define.streamUrl + url;
        }
        var w3 = new WWW(url);
        assetInfo._w3 = w3;
        yield return w3;

        // On error the WWW is disposed first, then OnAssetLoaded(false) decides between retry and
        // invalid.
        if (null != w3.error)
        {
            Debugger.LogError(w3.error);
            w3.Dispose();
            assetInfo._w3 = null;
            LOADING_NUM--;
            assetInfo.OnAssetLoaded(false);
            yield break;
        }

        // 如果是unity4 的ab资源要额外解压缩
        if (false == assetInfo._isUnity4Packed)
        {
            var request = w3.assetBundle.LoadAllAssetsAsync();
            assetInfo._assetBundleRequest = request;
            yield return request;
        }

        // OnAssetLoaded reads _w3.assetBundle and _assetBundleRequest, so the fields are cleared
        // and the WWW disposed only after it returns.
        assetInfo.OnAssetLoaded(true);
        assetInfo._assetBundleRequest = null;
        assetInfo._w3 = null;
        w3.Dispose();
        LOADING_NUM--;
    }
    /// <summary>
    /// Starts as many queued loads as capacity allows. It is called from BeginLoad and, through a
    /// timer, after every load completes.
    /// </summary>
    static void TryLoad()
    {
        // The ordering matters here: this first check lets failed retries start even when the
        // pool is exactly full, so up to MAX_LOADING_NUM plus the failed count can run; only the
        // second check stops new waiting loads.
        if (LOADING_NUM > MAX_LOADING_NUM)
        {
            return;
        }

        // 先尝试将之前加载失败的url加载回来
        for (int i = 0; i < LOAD_FAILED_LIST.Count; i++)
        {
            var assetInfo = LOAD_FAILED_LIST[i];
            // Retries start without a capacity or dependency check. The list is emptied
            // afterwards, so each failure is restarted once per call.
            Main.Instance.StartCoroutine(LoadCo(assetInfo));
        }
        LOAD_FAILED_LIST.Clear();

        if (LOADING_NUM >= MAX_LOADING_NUM)
        {
            return;
        }
        // BeginLoad inserts groups at the front, so walking from the end serves the oldest group
        // first. Inside a group the walk also runs backward, so RemoveAt(j) never shifts an entry
        // not yet visited.
        for (int i = WAITTING_ASSET_INFO_LIST_LIST.Count - 1; i >= 0; i--)
        {
            var list = WAITTING_ASSET_INFO_LIST_LIST[i];
            for (int j = list.Count - 1; j >= 0; j--)
            {
                var assetInfo = list[j];
                // An entry waits until every direct dependency is loaded or invalid. A dependency
                // still loading or queued holds it back.
                if (assetInfo.IsDirectDependenciesLoaded())
                {
                    Main.Instance.StartCoroutine(LoadCo(assetInfo));
                    list.RemoveAt(j);
                    if (LOADING_NUM >= MAX_LOADING_NUM)
                    {
                        return;
                    }
                }
            }
            if (list.Count == 0)
            {
                // 这一组依赖己被加载
                // _ref 归0视作未加载,调用Release
                WAITTING_ASSET_INFO_LIST_LIST.RemoveAt(i);
            }

        }
    }

    /// <summary>
    /// Empties the instance: counters, queued callbacks, loaded objects, any WWW in flight and the
    /// bundle are dropped. _state is not touched; callers set unloaded or invalid before calling.
    /// </summary>
    void Release()
    {
        _loadingRef = 0;
        _ref = 0;
        _isLoadingParent = false;
        if (null != _callbackMap)
        {
            _callbackMap.Clear();
        }
        if (null != _callbackAllList)
        {
            _callbackAllList.Clear();
        }
        // 调用DestroyImmediate等于GameObject是主Asset
        _mainAsset = null;
        // 释放 Texture
        if (_assetType == AssetType.sprite && null != _assetMap)
        {
            foreach (var kvp in _assetMap)
            {
                var sprite = kvp.Value as Sprite;
                var tex = null != sprite ? sprite.texture : null;
                if (null != tex)
                {
                    Resources.UnloadAsset(tex);
                }
            }

        }

        if (null != _assetMap)
        {
            foreach (var kvp in _assetMap)
            {
                var obj = kvp.Value;
                var type = obj.GetType();
                // Resources.UnloadAsset does not accept GameObjects, so prefabs are destroyed with
                // asset destruction allowed, and every other object is unloaded.
                if (type == typeof(GameObject))
                {
                    Object.DestroyImmediate(obj, true);
                }
                else
                {
                    Resources.UnloadAsset(kvp.Value);
                }
            }
            _assetMap.Clear();
            _assetHashCodeMap.Clear();
        }

        if (null != _w3)
        {
            _w3.Dispose();
            _w3 = null;
        }

        if (null != _assetBundle)
        {
            // Unload(false) frees the bundle data and leaves loaded objects alone; those were
            // handled above.
            _assetBundle.Unload(false);
            _assetBundle = null;
        }
    }

    /// <summary>
    /// Only direct dependencies are checked. Deeper ones sit in the same group and must already be
    /// loaded before the direct ones could start.
    /// </summary>
    bool IsDirectDependenciesLoaded()
    {
        if (null == _directDependencies)
        {
            return true;
        }
        for (int i = 0; i < _directDependencies.Count; i++)
        {
            var assetInfo = _directDependencies[i];
            if (assetInfo._state != AssetInfoState.loaded && AssetInfoState.invalid != assetInfo._state)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Applies the same delta to this asset and to every transitive dependency, so one GetAsset
    /// pins the whole tree. Example: A with dependencies [B, C] goes to A=1, B=1, C=1 after
    /// GetAsset, and back to 0 on Dispose. Only this asset's own count is checked for going
    /// negative and returned.
    /// </summary>
    int AddRef(int relative)
    {
        _ref += relative;
        if (_ref < 0)
        {
            Debugger.LogError(_url + "包计数引用为负: " + _ref);
        }
        if (null != _allDependencieList)
        {
            for (int i = 0; i < _allDependencieList.Count; i++)
            {
                _allDependencieList[i]._ref += relative;
            }
        }
        return _ref;
    }
    /// <summary>
    /// Counts the loads in flight that involve each node. Example: BeginLoad on A with dependency B
    /// sets A=1 and B=1. When A loads, the -1 drops both to 0, so each runs DealWithTempAsset and A
    /// becomes loading parent again.
    /// </summary>
    int AddLoadingRef(int relative)
    {
        _loadingRef += relative;
        if (null != _allDependencieList)
        {
            for (int i = 0; i < _allDependencieList.Count; i++)
            {
                var assetInfo = _allDependencieList[i];
                assetInfo._loadingRef += relative;
                if (assetInfo._loadingRef == 0)
                {
                    assetInfo.DealWithTempAsset();
                }
            }
        }

        if (_loadingRef == 0)
        {
            DealWithTempAsset();
            _isLoadingParent = true;
        }

        return _loadingRef;
    }

    /// <summary>
    /// 处理临时依赖
    /// </summary>
    void DealWithTempAsset()
    {
        // Bundles of keep, sprite, mat and effect types stay open. All others unload with false,
        // which keeps their already loaded objects in memory.
        if (
            _assetType != AssetInfo.AssetType.keep
            && _assetType != AssetInfo.AssetType.sprite
            && _assetType != AssetInfo.AssetType.mat
            && _assetType != AssetInfo.AssetType.effect
            && null != _assetBundle)
        {
            _assetBundle.Unload(false);
            _assetBundle = null;
        }
    }

    // ---------------下面是静态的API---------------

    public static void InitFilelist(Dictionary<string, ABFileInfo> streamFilelistMap, Dictionary<string, ABFileInfo> persistentFilelistMap)
    {
        // The stream map is stored by reference. Persistent entries are added to the existing
        // static map with Add, so a url already added by an earlier call makes it throw.
        STREAM_FILELIST_MAP = streamFilelistMap;
        foreach (var kvp in persistentFilelistMap)
        {
            var url = kvp.Key;
            var abFileInfo = kvp.Value;
            
            // 如果persistent里的url在包里不存在,max里或crc不同时才需要,否则都从包里(stream)读取
            if (false == streamFilelistMap.ContainsKey(url) || streamFilelistMap[url]._crc != abFileInfo._crc)
            {
                PERSISTENT_FILILIST_MAP.Add(url, abFileInfo);
            }
        }
    }
    /// <summary>
    /// With autoCreate false this only looks up, as DependenciesHasAsset does for keep bundles that
    /// may never have been requested.
    /// </summary>
    static public AssetInfo GetAssetInfo(string url, bool autoCreate = true)
    {
        if (ASSET_INFO_MAP.ContainsKey(url))
        {
            return ASSET_INFO_MAP[url];
        }

        if (autoCreate)
        {
            AssetInfo assetInfo = new AssetInfo(url);
            ASSET_INFO_MAP.Add(url, assetInfo);
            return assetInfo;
        }
        return null;
    }

    /// <summary>
    /// Pc:调用前必须:Resources.UnloadUnusedAssets();
    /// </summary>
    public static void InitAllUIDirectDependencies(Dictionary<string, string[]> map)
    {
        // The map is held by reference, and InitAllDirectDependencies adds into this same
        // dictionary, so this call must come first.
        DIRECT_DEPENDENCIES_MAP = map;
    }

    /// <summary>
    /// Adds only bundles with at least one direct dependency. Add throws if the UI map already
    /// holds the same url.
    /// </summary>
    public static void InitAllDirectDependencies(AssetBundleManifest assetBundleManifest)
    {
        // 构造复杂的依赖关系树结构之前,先把AssetBundleManifest的数据取出来
        var all = assetBundleManifest.GetAllAssetBundles();
        foreach (var url in all)
        {
            string[] directDependencies = assetBundleManifest.GetDirectDependencies(url);
            if (0 == directDependencies.Length)
            {
                continue;
            }
            DIRECT_DEPENDENCIES_MAP.Add(url, directDependencies);
        }
    }


    // ----------------------------
    static AssetType GetAssetType(string path)
    {
        // shader为最终结点,没有下级
        AssetType assetType = AssetType.unknow;
        // Checks run in a fixed order and the first match wins. Because keep urls are tested
        // first, uishaders.ab is typed keep, although its character at index 3 is 's' and the 'ui'
        // branch would make it a sprite. For 'ui' paths, 'a' at index 3 gives atlas and any other
        // character gives sprite; paths of three or fewer characters stay unknow. The mat.ab
        // suffix is tested after the scene, prefab/ui, bmfont, sfx and ui prefixes, so an sfx path
        // ending in mat.ab is typed effect.
        if (KEEP_AB_MAP.Contains(path))
        {
            assetType = AssetType.keep;
        }
        else if (path.StartsWith("scene"))
        {
            assetType = AssetType.scene;
        }
        else if (path.StartsWith("prefab/ui"))
        {
            assetType = AssetType.uiPrefab;
        }
        else if (path.StartsWith("bmfont"))
        {
            assetType = AssetType.bmFont;
        }
        else if (path.StartsWith("sfx"))
        {
            assetType = AssetType.effect;
        }
        else if (path.StartsWith("ui"))
        {
            // 图文件夹
            if (path.Length > 3)
            {
                // 图集
                if ('a' == path[3])
                {
                    assetType = AssetType.atlas;
                }
                else
                {
                    assetType = AssetType.sprite;
                }
            }
            else
            {
                Debugger.LogError("未知的ui文件: " + path);
            }
        }
        else if (path.EndsWith("mat.ab"))
        {
            assetType = AssetType.mat;
        }
        else if (path.StartsWith("sound"))
        {
            assetType = AssetType.sound;
        }
        else
        {
            assetType = AssetType.other;
        }

        return assetType;
    }

    static bool CheckIsUnity4Packed(AssetType assetType)
    {
        // Returns true whatever the type, so every instance takes the synchronous LoadAllAssets
        // path in OnAssetLoaded.
        return true;
    }
    static void AddEtcAlphaTex(Texture2D tex)
    {
        if (null == tex)
        {
            // 此平台不是ETC1格式
            return;
        }
        // A later texture with the same key overwrites the earlier one. A name shorter than nine
        // characters makes Substring throw.
        var key = tex.name.Substring(9);
        ETC_ALPHA_TEX_MAP[key] = tex;
    }
    static Texture2D GetEtcAlphaTex(string name)
    {
        if (ETC_ALPHA_TEX_MAP.ContainsKey(name))
        {
            return ETC_ALPHA_TEX_MAP[name];
        }
        return null;
    }

    static public Shader GetShader(string name)
    {
        Shader shader = null;
        // GetAssetInfo creates the entry if it is absent, and GetAsset adds a reference on each
        // call, even when the bundle is not loaded and null comes back.
        shader = GetAssetInfo(SHADER_URL).GetAsset(name) as Shader;
        if (null == shader)
        {
            shader = GetAssetInfo(UI_SHADER_URL).GetAsset(name) as Shader;
        }
        return shader;
    }

    public static Material GetETCMat(string texName, string shaderName)
    {

        // Materials are cached per shader name and then per texture name, so all images using one
        // texture share one material.
        if (false == ETC_MAT_MAP.ContainsKey(shaderName))
        {
            ETC_MAT_MAP.Add(shaderName, new Dictionary<string, Material>());
        }
        Material mat = null;
        var dic = ETC_MAT_MAP[shaderName];
        // 由于引擎自带的简单资源管理系统,对于internal shader需要重新实例化
        if (false == dic.ContainsKey(texName))
        {
            Shader shader = GetShader(shaderName);
            mat = new Material(shader);
            Texture2D alphaTex = GetEtcAlphaTex(texName);
            mat.SetTexture("_AlphaTex", alphaTex);
            dic.Add(texName, mat);
        }
        else
        {
            // A cached material whose alpha texture reference has become null gets it set again
            // from the current map.
            mat = dic[texName];
            // 为了支持重登
            if (null == mat.GetTexture("_AlphaTex"))
            {
                Texture2D alphaTex = GetEtcAlphaTex(texName);
                mat.SetTexture("_AlphaTex", alphaTex);
            }

        }

        return mat;
    }
    // ------------------
    void GenerateDirectDependencies()
    {
        // Throws if DIRECT_DEPENDENCIES_MAP is still null, so a dependency map must be installed
        // before any AssetInfo is built.
        if (false == DIRECT_DEPENDENCIES_MAP.ContainsKey(_url))
        {
            return;
        }

        var directDependencies = DIRECT_DEPENDENCIES_MAP[_url];
        _directDependencies = new List<AssetInfo>();
        for (int i = 0; i < directDependencies.Length; i++)
        {
            var assetInfo = GetAssetInfo(directDependencies[i]);
            _directDependencies.Add(assetInfo);
        }
    }

    /// <summary>
    /// While loading, averages this node and every transitive dependency with equal weight.
    /// Example: own 0.5 with two dependencies at 1 and 0 gives (0.5+1+0)/3 = 0.5. init and unloaded
    /// report 0.
    /// </summary>
    public float TotalProgress()
    {
        if (AssetInfoState.loaded == _state || AssetInfoState.invalid == _state)
        {
            return 1;
        }
        else if (AssetInfoState.loading == _state)
        {
            var total = Progress();
            int count = 1;
            if (null != _allDependencieList)
            {
                for (int i = 0; i < _allDependencieList.Count; i++)
                {
                    total += _allDependencieList[i].Progress();
                    count++;
                }
            }
            return total / count;
        }
        return 0;
    }
    public float Progress()
    {
        if (AssetInfoState.loaded == _state || AssetInfoState.invalid == _state)
        {
            return 1;
        }
        else if (AssetInfoState.loading == _state)
        {
            if (null == _w3)
            {
                return 0;
            }
            // With _isUnity4Packed set, the download alone counts. Otherwise the download and
            // LoadAllAssetsAsync each count for half: download 1.0 and request 0.4 give 0.5+0.2 =
            // 0.7.
            if (_isUnity4Packed)
            {
                if (null == _w3)
                {
                    return 0;
                }
                return _w3.progress;
            }
            else
            {
                if (null == _w3)
                {
                    return 0;
                }
                // unity5 才额外算解压progress
                float progress = _w3.progress * 0.5f;
                if (null != _assetBundleRequest)
                {
                    progress += _assetBundleRequest.progress * 0.5f;
                }
                return progress;
            }
        }
        return 0;
    }


    // 不调用Dispose,资源有可能被回收
    public void BeginLoad()
    {
        // The reference is added before the state check, so every BeginLoad needs a matching
        // Dispose, even when the asset is already loading or loaded.
        AddRef(1);
        if (AssetInfoState.init != _state && AssetInfoState.unloaded != _state)
        {
            return;
        }

        _state = AssetInfoState.loading;
        _isLoadingParent = true;
        AddLoadingRef(1);

        // 尽最大可能把所有还未被加载的,且彼此之间互相依赖的 AssetInfo放在同一组
        // 这一组依赖只有在全部加载完毕之后才会卸载,因为无法区分这一组之中哪一个是被依赖的
        // 极端情况下可能会导致一组依赖迟迟未释放
        List<AssetInfo> list = new List<AssetInfo>();
        WAITTING_ASSET_INFO_LIST_LIST.Insert(0, list);
        list.Add(this);
        if (null != _allDependencieList)
        {
            for (int i = 0; i < _allDependencieList.Count; i++)
            {
                AssetInfo assetInfo = _allDependencieList[i];
                //AssetInfoState是Init,并且不是正等待加载的时候
                if (AssetInfoState.init == assetInfo._state || AssetInfoState.unloaded == assetInfo._state)
                {
                    // Marking dependencies as loading here stops a later BeginLoad from queuing
                    // them again in another group.
                    assetInfo._state = AssetInfoState.loading;
                    list.Add(assetInfo);
                }
            }
        }

        // 让所有URL都有机会开始下载,防止造成当前List堆积较久,必须在 assetInfo._state更新后再调用
        TryLoad();
    }
    // DependenciesHasAsset 如果存在则不加到自己的需要资源列表里
    bool HasAsset(int instanceID)
    {
        // Null until a load has produced at least one object.
        if (null == _assetHashCodeMap)
        {
            return false;
        }

        return _assetHashCodeMap.Contains(instanceID);
    }

    /// <summary>
    /// Used for each loaded object, so an object already held by a keep bundle or by any transitive
    /// dependency is not registered again in this bundle's maps.
    /// </summary>
    bool DependenciesHasAsset(int instanceID)
    {
        foreach (var keepAssetUrl in KEEP_AB_MAP)
        {
            var assetInfo = GetAssetInfo(keepAssetUrl, false);
            if (null != assetInfo && assetInfo.HasAsset(instanceID))
            {
                return true;
            }
        }

        if (null == _allDependencieList)
        {
            return false;
        }
        else
        {
            bool found = false;
            for (int i = 0; i < _allDependencieList.Count; i++)
            {
                if (true == _allDependencieList[i].HasAsset(instanceID))
                {
                    found = true;
                    break;
                }
            }
            return found;
        }
    }

    void OnAssetLoaded(bool succeed)
    {
        // A TryLoad is registered with TimerManager on every completion, success or failure alike.
        TimerManager.Regist(0, (i) =>
        {
            TryLoad();
        }, true);
        // 此时GetAsset已经没有意义
        if (AssetInfoState.unloaded == _state)
        {
            // Dispose ran during the load, so the result is dropped at once.
            Release();
            return;
        }
        if (false == succeed)
        {
            // With MAX_LOAD_FAILED_TIMES at 3, the first and second failures queue the asset for
            // the next TryLoad. The third marks it invalid, and Release drops its queued callbacks
            // without calling them.
            _loadFailedTimes++;
            if (_loadFailedTimes >= MAX_LOAD_FAILED_TIMES)
            {
                OnInvalid();
            }
            else
            {
                LOAD_FAILED_LIST.Add(this);
            }
            return;
        }

        _state = AssetInfoState.loaded;
        _assetBundle = _w3.assetBundle;

        Object[] objs = null;
        if (_isUnity4Packed)
        {
            objs = _assetBundle.LoadAllAssets();
        }
        else
        {
            objs = _assetBundleRequest.allAssets;
        }
        // An empty bundle leaves _assetMap null, so GetAsset returns null and whole-map callbacks
        // receive null.
        if (0 != objs.Length)
        {
            _assetMap = new Dictionary<string, Object>();
            // shader没有这步
            _assetHashCodeMap = new HashSet<int>();
            for (int i = 0; i < objs.Length; i++)
            {
                Object obj = objs[i];
                var type = obj.GetType();
                if (type.Namespace != "UnityEditor")
                {
                    var id = obj.GetHashCode();
                    if (false == DependenciesHasAsset(id))
                    {
                        // For uiPrefab every GameObject overwrites _mainAsset, so the last one
                        // wins.
                        if (AssetType.uiPrefab == _assetType)
                        {
                            if (type == typeof(GameObject))
                            {
                                _mainAsset = obj;
                            }
                        }
                        else if (null == _mainAsset)
                        {
                            // 目前Scene/sprite都无法取得最主要的资源,将第一个作为主要资源
                            _mainAsset = obj;
                        }

                        // Objects sharing a name overwrite each other here, and the last one is
                        // kept.
                        _assetMap[obj.name] = obj;
                        _assetHashCodeMap.Add(id);
                    }
                }

                // For atlases each kept object is passed on. Values that are not textures arrive
                // as null and are ignored.
                if (AssetType.atlas == _assetType)
                {
                    foreach (var kvp in _assetMap)
                    {
                        AddEtcAlphaTex(kvp.Value as Texture2D);
                    }
                }
                else if (AssetType.uiPrefab == _assetType)
                {
                    if (type == typeof(GameObject))
                    {
                        TrySetSpETCAlpha();
                    }


                }
            }
        }

        // 让flash可以继续加载
        if (_isLoadingParent)
        {
            // Only the instance that started the load drops the loading count and flushes
            // callbacks. Callbacks queued on a dependency that was not the parent stay in place.
            AddLoadingRef(-1);
            if (null != _callbackMap)
            {
                foreach (var kvp in _callbackMap)
                {
                    Object callbackAsset = null;
                    var assetName = kvp.Key;
                    if (string.Empty == assetName)
                    {
                        callbackAsset = _mainAsset;
                    }
                    else
                    {
                        // Lookup by indexer, so a name absent from the bundle throws here.
                        callbackAsset = _assetMap[assetName];
                    }
                    var list = kvp.Value;
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i](callbackAsset);
                    }
                }
                _callbackMap.Clear();
            }
            if (null != _callbackAllList)
            {
                for (int i = 0; i < _callbackAllList.Count; i++)
                {
                    _callbackAllList[i](_assetMap);
                }
                _callbackAllList.Clear();
            }
        }
    }

    void TrySetSpETCAlpha()
    {
        // Gives every Image under the prefab, inactive ones included, whose sprite has a texture
        // the shared ETC material for that texture's name.
        if (null == _mainAsset)
        {
            return;
        }
        GameObject go = _mainAsset as GameObject;

        List<Image> imageList = new List<Image>();
        // 会有很多矢量图其实只用到矢量图本身的ALPHA剪裁,不需要和它们相关联的JPG的ALPHA.ai/pdf/CDR导出
        // 这种sprite,之所以有JPG的ALPHA图依赖是因为如果它界面被Atlas物件引用,依赖解析时会产生这种依赖

        go.GetComponentsInChildren(true, imageList);

        for (int i = 0; i < imageList.Count; i++)
        {
            Image image = imageList[i];
            var sprite = image.sprite;
            if (null != sprite)
            {
                var tex = sprite.texture;
                if (null != tex)
                {
                    image.material = GetETCMat(tex.name, "CustomUI/ImageETC");
                }
            }
        }
    }

    /// <summary>
    /// Call Dispose manually while releasing
    /// </summary>
    public Object GetAsset(string name)
    {
        // The reference is added before the null check, so even a null result needs a matching
        // Dispose. An empty name returns the main asset.
        AddRef(1);
        if (null == _assetMap)
        {
            // 执行到这里,资源路径写错
            return null;
        }
        if (string.Empty == name)
        {
            return _mainAsset;
        }
        return _assetMap.ContainsKey(name) ? _assetMap[name] : null;
    }
    public Dictionary<string, UnityEngine.Object> GetAllAsset()
    {
        // Returns the live map, not a copy. It is null before loading and after an empty load.
        return _assetMap;
    }

    // ---------------测试用---------------
    public int Ref()
    {
        return _ref;
    }
    // ------------------------------
    public void Dispose()
    {
        // Only the call that brings this asset's own count to zero unloads anything.
        int newRef = AddRef(-1);
        if (newRef != 0)
        {
            return;
        }

        // 不为场景添加引用
        if (null != _allDependencieList)
        {
            for (int i = 0; i < _allDependencieList.Count; i++)
            {
                var assetInfo = _allDependencieList[i];
                // Each transitive dependency whose count is also zero is marked unloaded and
                // released unless it is invalid. A dependency still held by another asset keeps a
                // positive count and survives.
                if (assetInfo._ref == 0)
                {
                    if (AssetInfoState.invalid != assetInfo._state)
                    {
                        assetInfo._state = AssetInfoState.unloaded;
                        assetInfo.Release();
                    }
                }
            }
        }

        // If this asset is still loading, the unloaded state makes OnAssetLoaded release the
        // result when it arrives.
        if (AssetInfoState.unloaded != _state)
        {
            _state = AssetInfoState.unloaded;
            Release();
        }
    }

    void OnInvalid()
    {
        // Terminal state. Release drops queued callbacks, and dependents treat an invalid
        // dependency as finished.
        Debugger.LogError("资源加载失败,url: " + _url);
        _state = AssetInfoState.invalid;
        Release();
    }

    public void AddCallback(System.Action<Dictionary<string, Object>> callback)
    {
        // Invoke when load succeed
        if (null == callback)
        {
            return;
        }
        // Runs at once on an asset that is already loaded. Otherwise the callback waits for the
        // parent flush in OnAssetLoaded.
        if (AssetInfoState.loaded == _state)
        {
            callback(_assetMap);
        }
        else
        {

            if (null == _callbackAllList)
            {
                _callbackAllList = new List<System.Action<Dictionary<string, Object>>>();
            }
            _callbackAllList.Add(callback);
        }
    }

    public void AddCallback(System.Action<Object> callback, string assetName)
    {
        // Invoke when load succeed
        if (null == callback)
        {
            return;
        }
        // When the asset is loaded, an empty name gives the main asset and an unknown name throws
        // from the indexer.
        if (AssetInfoState.loaded == _state)
        {
            Object o = null;
            if (string.Empty == assetName)
            {
                o = _mainAsset;
            }
            else
            {
                o = _assetMap[assetName];
            }

            callback(o);

        }
        else
        {

            if (null == _callbackMap)
            {
                _callbackMap = new Dictionary<string, List<System.Action<Object>>>();
            }
            if (false == _callbackMap.ContainsKey(assetName))
            {
                _callbackMap.Add(assetName, new List<System.Action<Object>>());
            }
            _callbackMap[assetName].Add(callback);
        }
    }
}
