// The start: plays Unity's part. It installs the sample package (package/: each folder named *.ab, or
// holding files, is one bundle) and the project's Lua scripts as bundles, lays out the scene, runs
// frames until preloading has finished and quits.
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;

string here = Here();
string temp = Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid().ToString("N"));
// The paths are set before anything reads Define.
Application.dataPath = Path.Combine(temp, "package");
Application.persistentDataPath = Path.Combine(temp, "persistent");
Resources.root = Path.Combine(here, "../src/Resources");
string bundles = Application.dataPath + "/assets/android/";
Pack(Path.Combine(here, "package"), bundles);
ZipFile.CreateFromDirectory(Path.Combine(here, "../src/Lua"), bundles + "luahotupdate.ab");
// A device build reads its scripts from the bundles.
LuaFileUtils.Instance.beZip = true;

bool preloaded = false;
Application.logMessageReceived += (condition, stackTrace, type) => preloaded |= "Preload finished" == condition;
EngineLoop.Reset();
GameObject main = new GameObject("Main");
new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
new GameObject("UICamera", typeof(Camera)).transform.SetParent(new GameObject("UI").transform);
main.AddComponent<Main>();
int ticks = 0;
TimerManager.Regist(0.05f, id => ticks++, false, 1000);
int frames = 0;
for (; frames < 300 && !preloaded; frames++)
{
    EngineLoop.Frame();
}
Console.WriteLine("frames run: " + frames + ", timer ticks: " + ticks + ", installVer.txt: "
    + File.ReadAllText(Define.persistentPath + "installVer.txt"));
foreach (string name in new[] { "font/fzhtjw", "shaders.shader", "uishaders", "prefab/ui/wndloading" })
{
    Console.WriteLine("preloaded " + name + ": progress " + CSResourceManager.GetProgress(name));
}
Console.WriteLine("loading window: " + CSResourceManager.GetAsset("prefab/ui/wndloading"));
// Quitting destroys the scene.
EngineLoop.Reset();
Directory.Delete(temp, true);
return preloaded ? 0 : 1;

static string Here([CallerFilePath] string path = "")
{
    return Path.GetDirectoryName(path);
}

// Zips every bundle folder under dir into the same place under target.
static void Pack(string dir, string target)
{
    if (target.EndsWith(".ab") || Directory.GetFiles(dir).Length > 0)
    {
        ZipFile.CreateFromDirectory(dir, target);
        return;
    }
    Directory.CreateDirectory(target);
    foreach (string sub in Directory.GetDirectories(dir))
    {
        Pack(sub, Path.Combine(target, Path.GetFileName(sub)));
    }
}
