/*
 * Runs a Lua client that adds the cjson library to the base libraries, runs
 * HotUpdate/HotUpdateMain.lua and calls HotUpdateMain.Init on start, and calls Main.OnDestroy
 * before the base teardown. Before the base class loads Lua files, it compares the bundled
 * "version" text with an installVer.txt marker in the persistent folder. If the marker is missing
 * or differs, it deletes the persistent folder and rewrites the marker. In zip mode it then
 * registers each listed script bundle, preferring an updated copy over the one in the package.
 */
using UnityEngine;
using LuaInterface;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 第三方热更
/// </summary>
public class CustomLuaClient : LuaClient
{
    private List<string> _luaScriptList;

    public CustomLuaClient()
    {
        // Bundle file names, each looked up first under the persistent path and then under
        // Define.streamAbFilePath.
        _luaScriptList = new List<string>() { "toluascript.ab", "luahotupdate.ab", };
    }


    protected override void OpenLibs()
    {
        base.OpenLibs();
        OpenCJson();
    }

    /// <summary>
    /// HotUpdateMain:Init
    /// </summary>
    protected override void CallMain()
    {
        // The function reference is disposed right after the call, so it is looked up again on
        // each call.
        LuaFunction func = luaState.GetFunction("HotUpdateMain.Init", true);
        func.Call();
        func.Dispose();
        func = null;
    }

    protected override void StartMain()
    {
        // The script must run first so that the HotUpdateMain table exists when CallMain looks up
        // Init.
        luaState.DoFile("HotUpdate/HotUpdateMain.lua");
        CallMain();
    }

    public override void Destroy()
    {
        if (null != luaState)
        {
            // Main.OnDestroy is called only while a Lua state exists, and before base.Destroy
            // runs.
            LuaFunction func = luaState.GetFunction("Main.OnDestroy", true);
            func.Call();
            func.Dispose();
            func = null;
        }
        base.Destroy();
    }

    protected override void LoadLuaFiles()
    {
        string jsonText = (Resources.Load("version") as TextAsset).text;
        // Takes the text between the first two double quotes. For {"1.2.3":0} this gives 1.2.3.
        // The first quoted token is taken whether it is a key or a value, so the text must hold at
        // least two quotes.
        int firstIndex = -1;
        int endIndex = -1;
        for (int i = 0; i < jsonText.Length; i++)
        {
            if (jsonText[i] == '"')
            {
                if (firstIndex == -1)
                {
                    firstIndex = i;
                    continue;
                }
                if (endIndex == -1)
                {
                    endIndex = i;
                    break;
                }
            }
        }
        string resourceVersion = jsonText.Substring(firstIndex + 1, endIndex - firstIndex - 1);
        string persistentPath = Define.persistentPath;

        // Falls back to the fixed persistent location when Application.persistentDataPath gave an
        // empty string.
        if (string.IsNullOrEmpty(persistentPath))
        {
            persistentPath = Define.fixedPersistentPath;
        }

        string installVer = persistentPath + "installVer.txt";

        if (IOUtil.IsFileExists(installVer))
        {
            string ver = IOUtil.ReadAllText(installVer);

            // A different version means a new package was installed over an old one, so downloaded
            // files are dropped.
            if (ver != resourceVersion)
            {
                Debugger.Log("检测到覆盖安装包");

                IOUtil.DeleteDirectory(persistentPath, true);
                IOUtil.WriteAllText(installVer, resourceVersion);

            }
        }
        else
        {
            Debugger.Log("检测到新包");
            if (IOUtil.IsDirectoryExists(persistentPath))
            {
                Debugger.Log("检测到新包存在持久化目录");
                IOUtil.DeleteDirectory(persistentPath, true);
            }

            IOUtil.WriteAllText(installVer, resourceVersion);
        }

        if (LuaFileUtils.Instance.beZip)
        {

            for (int i = 0; i < _luaScriptList.Count; i++)
            {
                string name = _luaScriptList[i];
                string abPath = persistentPath + name;

                // An updated bundle in the persistent folder wins over the copy inside the
                // package.
                if (!System.IO.File.Exists(persistentPath + name))
                {
                    abPath = Define.streamAbFilePath + name;
                }

                AssetBundle bundle = AssetBundle.LoadFromFile(abPath);
                LuaFileUtils.Instance.AddSearchBundle(bundle);
                // Unload(true) also frees objects loaded from the bundle, so it comes only after
                // AddSearchBundle has taken the bundle.
                bundle.Unload(true);
                Debugger.Log(abPath + "加载完毕");
            }
        }

        // Runs last, so the search bundles above are registered before the base loading.
        base.LoadLuaFiles();

    }
}
