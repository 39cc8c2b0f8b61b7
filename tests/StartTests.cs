/*
 * Runs the packaged start-up through SamplePackage and checks its logs and persistent files. It
 * covers a first launch, the install version file that decides whether old persistent data is
 * kept, and a Lua bundle in the persistent folder that takes the place of the packaged Lua code.
 * Install precedes every Start.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void MainRunsTheLuaClientPreloadsAndDrivesTimers()
    {
        SamplePackage.Install();
        SamplePackage.Start();
        Assert.Contains("检测到新包", SamplePackage.Logs);
        Assert.Contains("HotUpdateMain.Init: resources are up to date", SamplePackage.Logs);
        Assert.Contains("Preload finished", SamplePackage.Logs);
        Assert.Equal("1.0.0", File.ReadAllText(Define.persistentPath + "installVer.txt"));
        Assert.True(CSResourceManager.GetAsset("prefab/ui/wndloading") is GameObject);
        int ticks = 0;
        // Main drives timers here, so plain engine frames advance this 0.1 s timer; ten frames of
        // 1/30 s give about three firings, hence the range 2 to 4.
        TimerManager.Regist(0.1f, id => ticks++, false, 10);
        EngineLoop.Frames(10);
        Assert.InRange(ticks, 2, 4);
        // After the reset the log holds the Lua Main.OnDestroy message.
        EngineLoop.Reset();
        Assert.Contains("Main.OnDestroy", SamplePackage.Logs);
    }

    [Fact]
    public void InstallVersionDecidesWhetherPersistentDataIsCleared()
    {
        foreach (string installed in new[] { null, "1.0.0", "0.9.0" })
        {
            SamplePackage.Install();
            string stale = Define.persistentPath + "stale.txt";
            IOUtil.WriteAllText(stale, "old");
            if (null != installed) IOUtil.WriteAllText(Define.persistentPath + "installVer.txt", installed);
            SamplePackage.Start();
            // Data survives only when the recorded install version equals the package's 1.0.0; a
            // missing file or 0.9.0 clears it, and the file is rewritten to 1.0.0 each time.
            Assert.Equal("1.0.0" == installed, File.Exists(stale));
            Assert.Equal("1.0.0", File.ReadAllText(Define.persistentPath + "installVer.txt"));
        }
    }

    [Fact]
    public void PersistentLuaBundleWinsAndCjsonWorks()
    {
        SamplePackage.Install();
        IOUtil.WriteAllText(Define.persistentPath + "installVer.txt", "1.0.0");
        // The zipped script replaces HotUpdateMain and Main; its Init prints a cjson encode joined
        // with the second item of a decoded array, giving {"x":"y"}q.
        SamplePackage.Zip(Define.persistentPath + "luahotupdate.ab", "HotUpdate/HotUpdateMain.lua",
            "HotUpdateMain = {} Main = {}\n"
            + "function HotUpdateMain.Init() print(cjson.encode({x = 'y'}) .. cjson.decode('{\"a\":[\"p\",\"q\"]}').a[2]) end\n"
            + "function Main.OnDestroy() print('hot OnDestroy') end");
        SamplePackage.Start();
        Assert.Contains("{\"x\":\"y\"}q", SamplePackage.Logs);
        Assert.DoesNotContain("HotUpdateMain.Init: resources are up to date", SamplePackage.Logs);
        EngineLoop.Reset();
        Assert.Contains("hot OnDestroy", SamplePackage.Logs);
    }
}
