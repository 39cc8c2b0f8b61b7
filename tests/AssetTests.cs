/*
 * Installs the example package as zipped bundles where Define reads streaming assets, starts Main
 * on it, and checks how CSResourceManager loads, counts references, retries and prefers persistent
 * files. SamplePackage holds state shared by every test: the log list filled from
 * Application.logMessageReceived, the bundle directory and, through reflection, AssetInfo's
 * private static maps and counter. Each test calls Install before Start, so nothing left by an
 * earlier test stays behind. Time moves only through EngineLoop.Frame and Frames. Results are read
 * from load callbacks, from CSResourceManager queries and from the collected log texts.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;
using Xunit;

// The example's sample package installed where Define looks for it, and Main started on it.
static class SamplePackage
{
    /// <summary>
    /// The directory above the one holding this source file, taken from CallerFilePath at compile
    /// time, so example/package, src/Lua and src/Resources resolve the same whatever the working
    /// directory is.
    /// </summary>
    static readonly string Repo = Path.GetFullPath(Path.Combine(Here(), ".."));
    /// <summary>
    /// Replacing the "!assets/" segment turns Define's path into an ordinary directory that
    /// Directory and ZipFile can write to; bundle names are appended to it directly, as in Bundles
    /// + "ui/icons.ab".
    /// </summary>
    public static readonly string Bundles = Define.streamAbFilePath.Replace("!assets/", "/assets/");
    /// <summary>
    /// Every logged message text, in order; Install clears it, Start polls it for "Preload
    /// finished", and tests count retry messages in it.
    /// </summary>
    public static readonly List<string> Logs = new List<string>();

    static SamplePackage()
    {
        // Attached once per process by the static constructor; Install only clears the list, so
        // the handler is never added twice.
        Application.logMessageReceived += (condition, stackTrace, type) => Logs.Add(condition);
    }

    static string Here([CallerFilePath] string path = "")
    {
        return Path.GetDirectoryName(path);
    }

    // A fresh engine and resource manager, the package installed and no persistent data.
    public static void Install()
    {
        EngineLoop.Reset();
        Logs.Clear();
        // Clear is looked up on each map's runtime type, so a list or a dictionary both work; a
        // renamed field makes GetField return null and Install throw a NullReferenceException.
        foreach (string name in new[] { "ASSET_INFO_MAP", "WAITTING_ASSET_INFO_LIST_LIST", "LOAD_FAILED_LIST", "PERSISTENT_FILILIST_MAP", "ETC_MAT_MAP", "ETC_ALPHA_TEX_MAP" })
        {
            object map = typeof(AssetInfo).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            map.GetType().GetMethod("Clear").Invoke(map, null);
        }
        // A loading count left over from an unfinished load in an earlier test would otherwise
        // carry into this one.
        typeof(AssetInfo).GetField("LOADING_NUM", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
        // Deleting both trees removes files other tests changed, such as the deleted
        // role/hero_tex.ab or the persistent overrides, before the package is laid out again.
        foreach (string dir in new[] { Bundles, Define.persistentPath })
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
        Pack(Path.Combine(Repo, "example/package"), Bundles);
        ZipFile.CreateFromDirectory(Path.Combine(Repo, "src/Lua"), Bundles + "luahotupdate.ab");
        Resources.root = Path.Combine(Repo, "src/Resources");
        // beZip = true sets Lua files to be read from bundles such as the luahotupdate.ab written
        // above.
        LuaFileUtils.Instance = new LuaFileUtils { beZip = true };
    }

    /// <summary>
    /// A directory whose target ends in ".ab", or that holds files of its own, becomes a single zip
    /// at target; any other directory becomes a folder, and its subdirectories are handled the same
    /// way. For example example/package/ui/common.ab becomes the file Bundles + "ui/common.ab".
    /// </summary>
    static void Pack(string dir, string target)
    {
        if (target.EndsWith(".ab") || Directory.GetFiles(dir).Length > 0)
        {
            ZipFile.CreateFromDirectory(dir, target);
            return;
        }
        Directory.CreateDirectory(target);
        foreach (string sub in Directory.GetDirectories(dir)) Pack(sub, Path.Combine(target, Path.GetFileName(sub)));
    }

    // A bundle of text entries: name, text, name, text...
    public static void Zip(string path, params string[] entries)
    {
        // The parent directory is created first, because targets such as persistentPath +
        // "role/hero.ab" sit in subfolders that Install has deleted.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
        {
            // Entries come in name and text pairs; an odd count makes entries[i + 1] throw
            // IndexOutOfRangeException.
            for (int i = 0; i < entries.Length; i += 2)
            {
                using (StreamWriter w = new StreamWriter(zip.CreateEntry(entries[i]).Open())) w.Write(entries[i + 1]);
            }
        }
    }

    // The scene's Main, run until preloading has finished.
    public static GameObject Start()
    {
        GameObject go = new GameObject("Main");
        go.AddComponent<Main>();
        // Stops at most after 100 frames; if preloading never logs its message Start still
        // returns, so tests that depend on it assert the log line themselves.
        for (int i = 0; i < 100 && !Logs.Contains("Preload finished"); i++) EngineLoop.Frame();
        return go;
    }
}

public class AssetTests
{
    [Fact]
    public void LoadsBundlesAfterTheirDependenciesAndFindsShadersAndMaterials()
    {
        SamplePackage.Install();
        SamplePackage.Start();
        Object hero = null;
        // After a single frame the prefab is not delivered yet, while its dependency role/hero_tex
        // already reports progress 1 and role/hero sits between 0.1 and 0.9: the dependency
        // finishes loading before the bundle that needs it.
        CSResourceManager.Load("role/hero", o => hero = o);
        EngineLoop.Frame();
        Assert.Null(hero);
        Assert.Equal(1f, CSResourceManager.GetProgress("role/hero_tex"));
        Assert.InRange(CSResourceManager.GetProgress("role/hero"), 0.1f, 0.9f);
        EngineLoop.Frames(3);
        Assert.Equal("hero", hero.name);
        Dictionary<string, Object> all = null;
        // role/hero_tex is already loaded, so the dictionary overload calls back at once; all is
        // read on the next line without a frame passing.
        CSResourceManager.Load("role/hero_tex", (Dictionary<string, Object> assets) => all = assets);
        Assert.Equal(16, ((Sprite)all["hero_diffuse"]).texture.width);
        // GetAllAssets hands back the same dictionary instance the callback received, not a copy.
        Assert.Same(all, CSResourceManager.GetAllAssets("role/hero_tex"));

        Assert.Equal("Custom/Diffuse", CSResourceManager.GetShader("Custom/Diffuse").name);
        // The material takes the named shader and gets an "_AlphaTex" texture named after the
        // image with the alphatex_ prefix; asking again returns the cached instance.
        Material mat = CSResourceManager.GetETCMat("loading_bg", "CustomUI/ImageETC");
        Assert.Equal("CustomUI/ImageETC", mat.shader.name);
        Assert.Equal("alphatex_loading_bg", mat.GetTexture("_AlphaTex").name);
        Assert.Same(mat, CSResourceManager.GetETCMat("loading_bg", "CustomUI/ImageETC"));

        List<WWW> got = new List<WWW>();
        CSResourceManager.LoadAsset(Define.streamUrl + "filelist", w => got.Add(w));
        CSResourceManager.LoadAsset("http://127.0.0.1/filelist", w => got.Add(w));
        EngineLoop.Frame();
        Assert.True(got[0].bytes.Length > 0);
        Assert.Null(got[1]);
        // Called while bundles are still loaded; the test only needs it to run without throwing.
        CSResourceManager.GCCollect();
    }

    [Fact]
    public void ReferencesCoverDependenciesAndTheLastUnloadFreesThem()
    {
        SamplePackage.Install();
        SamplePackage.Start();
        CSResourceManager.Load("role/hero", (Object o) => { });
        CSResourceManager.Load("role/hero", (Object o) => { });
        EngineLoop.Frames(4);
        Object hero = CSResourceManager.GetAsset("role/hero");
        Object sprite = CSResourceManager.GetAsset("role/hero_tex", "hero_diffuse");
        // The counts returned fall by one per Unload of role/hero (2, 1, 0), and role/hero_tex
        // gives its own count in between; the prefab and the dependency's sprite are destroyed
        // only when role/hero reaches 0.
        Assert.Equal(2, CSResourceManager.Unload("role/hero"));
        Assert.Equal(2, CSResourceManager.Unload("role/hero_tex"));
        Assert.Equal(1, CSResourceManager.Unload("role/hero"));
        Assert.Equal(0, CSResourceManager.Unload("role/hero"));
        // Destroyed engine objects compare equal to null while the C# references are still held,
        // which is why == null is used here rather than Assert.Null.
        Assert.True(null == hero && null == sprite);
        Assert.Null(CSResourceManager.GetAsset("role/hero_tex", "hero_diffuse"));
        Assert.NotNull(CSResourceManager.GetShader("Custom/Diffuse"));
        // -1 marks a bundle that was never loaded, as opposed to 0 for one whose last reference
        // was just released.
        Assert.Equal(-1, CSResourceManager.Unload("role/never"));

        // A sprite bundle keeps its AssetBundle; its last unload frees it, so it loads again.
        File.Copy(SamplePackage.Bundles + "ui/common.ab", SamplePackage.Bundles + "ui/icons.ab");
        using (ZipArchive zip = ZipFile.Open(SamplePackage.Bundles + "ui/icons.ab", ZipArchiveMode.Update))
        using (StreamWriter w = new StreamWriter(zip.CreateEntry("names.txt").Open())) w.Write("icons");
        // The second round proves the last Unload freed the bundle fully, so asking for it again
        // loads it from the file once more and delivers the named asset loading_bg.
        for (int i = 0; i < 2; i++)
        {
            Object icon = null;
            CSResourceManager.Load("ui/icons", o => icon = o, "loading_bg");
            EngineLoop.Frames(2);
            Assert.Equal("loading_bg", icon.name);
            Assert.Equal(0, CSResourceManager.Unload("ui/icons"));
            Assert.True(null == icon);
        }
    }

    [Fact]
    public void MissingBundleIsTriedThreeTimesThenLeftOutOfWhatDependsOnIt()
    {
        SamplePackage.Install();
        // Removed after Install and before Start, so preloading and every load that needs
        // role/hero_tex find no file.
        File.Delete(SamplePackage.Bundles + "role/hero_tex.ab");
        SamplePackage.Start();
        Object hero = null;
        CSResourceManager.Load("role/hero", o => hero = o);
        // Twenty frames leave room for three failed attempts; the prefab is still delivered
        // without its dependency, and the failed bundle reports progress 1 so it does not hold
        // back what depends on it.
        EngineLoop.Frames(20);
        Assert.Equal("hero", hero.name);
        Assert.Equal(3, SamplePackage.Logs.Count(l => l.StartsWith("Couldn't open file") && l.Contains("hero_tex")));
        Assert.Contains("资源加载失败,url: role/hero_tex.ab", SamplePackage.Logs);
        Assert.Equal(1f, CSResourceManager.GetProgress("role/hero_tex"));
    }

    [Fact]
    public void PersistentFilesWinOnlyWhenNewOrChanged()
    {
        SamplePackage.Install();
        string hot = Define.persistentPath;
        IOUtil.WriteAllText(hot + "installVer.txt", "1.0.0");
        // The last line has no line break.
        SamplePackage.Zip(hot + "filelist", "filelist.txt", "role/hero.ab=1009,290\nrole/hero_tex.ab=77,10\nrole/extra.ab=5,5");
        // The persistent role/hero.ab holds only hot_hero.prefab, yet the loaded prefab is still
        // named hero, while hot_diffuse from the persistent role/hero_tex.ab is found: a
        // persistent bundle takes over only as its filelist entry decides, not merely by existing.
        SamplePackage.Zip(hot + "role/hero.ab", "hot_hero.prefab", "");
        SamplePackage.Zip(hot + "role/hero_tex.ab", "hot_diffuse.txt", "");
        SamplePackage.Zip(hot + "role/extra.ab", "extra.txt", "extra");
        // The tab-separated line lists ui/common.ab for prefab/ui/wndloading.ab; after preloading
        // ui/common is loaded and ui/atlas is not, so the persistent dependency list is the one
        // used.
        SamplePackage.Zip(hot + "uidependencies.ab", "uidependencies.txt", "prefab/ui/wndloading.ab\tui/common.ab\n");
        SamplePackage.Start();
        Assert.Contains("Preload finished", SamplePackage.Logs);
        Assert.Null(CSResourceManager.GetAsset("ui/atlas"));
        Assert.NotNull(CSResourceManager.GetAsset("ui/common", "loading_bg"));
        Object hero = null, extra = null;
        CSResourceManager.Load("role/hero", o => hero = o);
        // role/extra.ab appears only in the persistent filelist and folder, so the file written
        // above is the only source for it.
        CSResourceManager.Load("role/extra", o => extra = o);
        EngineLoop.Frames(6);
        Assert.Equal("hero", hero.name);
        Assert.NotNull(CSResourceManager.GetAsset("role/hero_tex", "hot_diffuse"));
        Assert.Equal("extra", ((TextAsset)extra).text);
    }
}
