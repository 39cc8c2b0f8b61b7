/*
 * Exercises LuaHelper's static utilities: files, hashes and encodings, UI event handlers, lightmap
 * data, navmesh walk queries, debug lines, transform, layer and shader helpers, WAV output and
 * role assembly. Shared helpers make a temporary directory path, capture log messages of one
 * LogType while an action runs, and parse the DrawLine text the debug calls write to Console.Out.
 * Tests that create scene objects reset EngineLoop first. Global settings they change, such as
 * LuaFileUtils.Instance, are put back at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LuaHelperTests
{
    /// <summary>
    /// A random name under the temp path, ending in a slash so file names can be appended; the
    /// directory itself is not created here.
    /// </summary>
    internal static string TempDir()
    {
        return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
    }

    /// <summary>
    /// The handler is attached only for the action and removed in finally, even if the action
    /// throws; messages of other types are ignored.
    /// </summary>
    internal static List<string> Logs(LogType type, Action action)
    {
        List<string> logs = new List<string>();
        Application.LogCallback cb = (c, s, t) => { if (t == type) logs.Add(c); };
        Application.logMessageReceived += cb;
        try { action(); } finally { Application.logMessageReceived -= cb; }
        return logs;
    }

    // Each printed segment as (start, end, colour, duration).
    static List<Tuple<Vector3, Vector3, string, float>> Drawn(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        try { action(); } finally { Console.SetOut(old); }
        var list = new List<Tuple<Vector3, Vector3, string, float>>();
        string n = @"(-?[\d.]+)";
        foreach (Match m in Regex.Matches(sw.ToString(), $@"DrawLine \({n}, {n}, {n}\) -> \({n}, {n}, {n}\) (RGBA\(.*?\)) {n}s"))
        {
            // Parsed with the invariant culture, so the "." in printed numbers is read as the
            // decimal point in any locale.
            Func<int, float> f = i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture);
            list.Add(Tuple.Create(new Vector3(f(1), f(2), f(3)), new Vector3(f(4), f(5), f(6)), m.Groups[7].Value, f(8)));
        }
        return list;
    }

    static void AssertClosedLoop(List<Tuple<Vector3, Vector3, string, float>> lines, int count)
    {
        Assert.Equal(count, lines.Count);
        // The modulo wraps the last segment to the first, so the shape must close exactly, with
        // equal Vector3 values.
        for (int i = 0; i < count; i++) Assert.Equal(lines[i].Item2, lines[(i + 1) % count].Item1);
    }

    [Fact]
    public void FilesHashesAndEncodings()
    {
        string dir = TempDir();
        LuaHelper.CheckCreateDirectory(dir + "a");
        LuaHelper.CreateDirectory(dir + "b");
        Assert.True(LuaHelper.IsDirectoryExists(dir + "a") && LuaHelper.IsDirectoryExists(dir + "b"));
        // An empty string signals that the write succeeded.
        Assert.Equal("", LuaHelper.WriteAllBytes(dir + "a/x.bin", new byte[] { 1, 2, 3 }));
        Assert.Equal(new byte[] { 1, 2, 3 }, LuaHelper.ReadAllBytes(dir + "a/x.bin"));
        LuaHelper.WriteAllText(dir + "b/y.txt", "abc");
        Assert.Equal("abc", LuaHelper.ReadAllText(dir + "b/y.txt"));
        // Hashing a file, a string and its UTF-8 bytes gives the same value for the same content.
        Assert.Equal(LuaHelper.HashString("abc"), LuaHelper.HashFile(dir + "b/y.txt"));
        Assert.Equal(LuaHelper.HashString("abc"), LuaHelper.HashBytes(Encoding.UTF8.GetBytes("abc")));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", LuaHelper.GetMD5("abc"));
        Assert.Equal(0xCBF43926L, LuaHelper.GetCrc(Encoding.ASCII.GetBytes("123456789")));
        LuaHelper.DeleteFile(dir + "b/y.txt");
        Assert.False(LuaHelper.IsFileExists(dir + "b/y.txt"));
        LuaHelper.DeleteDirectory(dir, true);
        Assert.False(LuaHelper.IsDirectoryExists(dir));
        Assert.Equal("a%20b", LuaHelper.URLEncode("a b"));
        Assert.Equal(new byte[] { 9, 200 }, LuaHelper.FromBase64String(LuaHelper.ToBase64String(new byte[] { 9, 200 })));
        // Parts are compared as numbers, not as text: 10 > 9, so "1.10" is newer and the result is
        // 1.
        Assert.Equal(1, LuaHelper.CompareVersion("1.10", "1.9"));
        Assert.Equal(Define.persistentPath, LuaHelper.persistentPath);
        Assert.Equal(Define.streamUrl, LuaHelper.streamUrl);

        MemoryStream zip = new MemoryStream();
        // leaveOpen is true so the MemoryStream can still be read after the archive is disposed.
        using (ZipArchive z = new ZipArchive(zip, ZipArchiveMode.Create, true))
        using (StreamWriter w = new StreamWriter(z.CreateEntry("lua/hello.lua.bytes").Open())) w.Write("return 1");
        LuaFileUtils.Instance = new LuaFileUtils { beZip = true };
        LuaHelper.AddSearchBundle(AssetBundle.LoadFromMemory(zip.ToArray()));
        // The entry lua/hello.lua.bytes is found by the plain name hello.lua once the bundle is
        // added to the search list.
        Assert.Equal("return 1", Encoding.UTF8.GetString(LuaFileUtils.Instance.ReadFile("hello.lua")));
        // Cleared so later tests do not inherit this zip-reading instance.
        LuaFileUtils.Instance = null;
    }

    [Fact]
    public void UIHandlersCallBack()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("list");
        ScrollRect sr = go.AddComponent<ScrollRect>();
        List<string> got = new List<string>();
        LuaHelper.AddScrollRectHandler(go, (g, p) => got.Add(g.name + p));
        sr.onValueChanged.Invoke(new Vector2(0f, 0.5f));
        LuaHelper.RemoveScrollRectHandler(go);
        sr.onValueChanged.Invoke(Vector2.one);
        // Removing the handler stops the second Invoke from reaching it; the Vector2 prints as
        // "(0.0, 0.5)".
        Assert.Equal(new[] { "list(0.0, 0.5)" }, got);
        // A GameObject without a ScrollRect logs exactly one error instead of throwing.
        Assert.Single(Logs(LogType.Error, () => LuaHelper.AddScrollRectHandler(new GameObject("none"), (g, p) => { })));

        InputField input = new GameObject("in").AddComponent<InputField>();
        InputFieldII input2 = new GameObject("in2").AddComponent<InputFieldII>();
        Action<string> v = s => got.Add("v:" + s), e = s => got.Add("e:" + s), v2 = s => got.Add("v2:" + s), e2 = s => got.Add("e2:" + s);
        LuaHelper.AddInputOnValueChangedHandler(input, v);
        LuaHelper.AddInputOnEndEditHandler(input, e);
        LuaHelper.AddInputIIOnValueChangedHandler(input2, v2);
        LuaHelper.AddInputIIOnEndEditHandler(input2, e2);
        input.text = "hi";
        input.onEndEdit.Invoke("hi");
        input2.text = "yo";
        input2.onEndEdit.Invoke("yo");
        // got[0] is the scroll entry, so the input entries start at index 1.
        Assert.Equal(new[] { "v:hi", "e:hi", "v2:yo", "e2:yo" }, got.GetRange(1, 4));
        LuaHelper.RemoveInputOnValueChangedHandler(input, v);
        LuaHelper.RemoveInputOnEditHandler(input, e);
        LuaHelper.RemoveInputOnValueChangedHandler(input2, v2);
        LuaHelper.RemoveInputIIOnEditHandler(input2, e2);
        input.text = "again";
        input.onEndEdit.Invoke("again");
        input2.text = "again";
        input2.onEndEdit.Invoke("again");
        // After all four removals the second round of edits adds nothing, and the count stays at
        // 5.
        Assert.Equal(5, got.Count);

        Dropdown dd = new GameObject("dd").AddComponent<Dropdown>();
        LuaHelper.AddDropdownOptions(dd, new[] { "a", "b" });
        Assert.Equal("b", dd.options[1].text);

        GameObject root = new GameObject("ui");
        GameObject child = new GameObject("child");
        child.transform.SetParent(root.transform);
        child.SetActive(false);
        GraphicRaycaster r1 = root.AddComponent<GraphicRaycaster>(), r2 = child.AddComponent<GraphicRaycaster>();
        // 2 disables and 1 enables every GraphicRaycaster in the tree, including the one on the
        // inactive child.
        LuaHelper.SetGraphicRaycasterEnabled(root, 2);
        Assert.False(r1.enabled || r2.enabled);
        LuaHelper.SetGraphicRaycasterEnabled(root, 1);
        Assert.True(r1.enabled && r2.enabled);
    }

    static GameObject Scene()
    {
        GameObject root = new GameObject("scene");
        for (int i = 0; i < 3; i++) new GameObject("c" + i).transform.SetParent(root.transform);
        // Root with children c0 to c2; only c0 has children, d0 to d2, each with a MeshRenderer.
        for (int i = 0; i < 3; i++) new GameObject("d" + i, typeof(MeshRenderer)).transform.SetParent(root.transform.GetChild(0));
        return root;
    }

    [Fact]
    public void LightmapsAreSetFromData()
    {
        EngineLoop.Reset();
        GameObject root = Scene();
        // Each line is path|index|scale and offset; the path lists child indices joined by '>', so
        // "0>2" is c0's third child d2, which gets index 3 and (0.5, 0.25, 0.1, 0.2).
        LuaHelper.SetGoLightmapInfo(root, "0>2|3|0.5,0.25,0.1,0.2\n0>0|1|1,1,0,0");
        Renderer r = root.transform.GetChild(0).GetChild(2).GetComponent<Renderer>();
        Assert.Equal(3, r.lightmapIndex);
        Assert.Equal(new Vector4(0.5f, 0.25f, 0.1f, 0.2f), r.lightmapScaleOffset);
        Assert.Equal(1, root.transform.GetChild(0).GetChild(0).GetComponent<Renderer>().lightmapIndex);

        Texture2D t1 = new Texture2D(4, 4), t2 = new Texture2D(4, 4);
        LightmapSettings.lightmapsMode = LightmapsMode.CombinedDirectional;
        // Setting the textures switches the mode to NonDirectional and puts each texture into
        // lightmapLight in order; null leaves the list empty.
        LuaHelper.SetLightmapTexs(new[] { t1, t2 });
        Assert.Equal(LightmapsMode.NonDirectional, LightmapSettings.lightmapsMode);
        Assert.Same(t2, LightmapSettings.lightmaps[1].lightmapLight);
        LuaHelper.SetLightmapTexs(null);
        Assert.Empty(LightmapSettings.lightmaps);
    }

    [Fact]
    public void LightmapDataNotMatchingTheSceneLogsAndStops()
    {
        EngineLoop.Reset();
        GameObject root = Scene();
        Transform c0 = root.transform.GetChild(0);
        // A path to an object without a renderer skips its line only.
        LuaHelper.SetGoLightmapInfo(root, "1|5|1,1,0,0\n0>1|2|1,1,0,0");
        Assert.Equal(2, c0.GetChild(1).GetComponent<Renderer>().lightmapIndex);
        // An index past the children logs once and stops before the following lines.
        List<string> errors = Logs(LogType.Error, () => LuaHelper.SetGoLightmapInfo(root, "0>3|4|1,1,0,0\n0>0|4|1,1,0,0"));
        Assert.Single(errors);
        Assert.Equal(-1, c0.GetChild(0).GetComponent<Renderer>().lightmapIndex);
    }

    // Corners "x0 z0 x1 z1 x2 z2 flags", one triangle a line; the first triangle holding a point wins.
    const string Navmesh = "14 4.9 16 4.9 15 5.3 2\n-100 -100 100 -100 0 100 1\n";

    /// <summary>
    /// The state is disposed right after loading, so the navmesh data must not depend on it staying
    /// alive.
    /// </summary>
    static void LoadNavmesh(string graph)
    {
        using (LuaState lua = new LuaState())
        {
            LuaHelper.SetNodePathData(Encoding.UTF8.GetBytes(graph), lua.DoString<LuaTable>("return { 1 }"));
        }
    }

    [Fact]
    public void WalkabilityComesFromTrianglesAndFlags()
    {
        EngineLoop.Reset();
        // Before any graph is loaded every point is unwalkable, with layer 0.
        Assert.False(LuaHelper.CanWalk(0f, 0f));
        Assert.Equal(0u, LuaHelper.GetWalkLayer(0f, 0f));
        LoadNavmesh(Navmesh);
        Assert.NotNull(GameObject.Find("A*"));
        Assert.True(LuaHelper.CanWalk(0f, 0f));
        // (15, 5) lies in the small triangle with flags 2: not walkable and layer 2. (0, 0) is
        // only in the large one: walkable, layer 1. (0, 200) lies in neither: walkable, layer 0.
        Assert.False(LuaHelper.CanWalk(15f, 5f));
        Assert.True(LuaHelper.CanWalk(0f, 200f));
        Assert.Equal(2u, LuaHelper.GetWalkLayer(15f, 5f));
        Assert.Equal(1u, LuaHelper.GetWalkLayer(0f, 0f));
        Assert.Equal(0u, LuaHelper.GetWalkLayer(0f, 200f));

        EngineLoop.Reset();
        // After a reset, a graph that fails to parse logs one error, and the queries answer as if
        // no graph had been loaded.
        Assert.Single(Logs(LogType.Error, () => LoadNavmesh("not a graph")));
        Assert.False(LuaHelper.CanWalk(0f, 0f));
        Assert.Equal(0u, LuaHelper.GetWalkLayer(0f, 0f));
    }

    [Fact]
    public void OffsetSearchTurnsAroundABlockedTarget()
    {
        EngineLoop.Reset();
        Vector3 pos;
        // With no graph the offset search fails and pos falls back to the second coordinate pair.
        Assert.False(LuaHelper.CanWalkOffsetPos(15f, 5f, 5f, 5f, out pos));
        Assert.Equal(new Vector3(5f, 0f, 5f), pos);
        LoadNavmesh(Navmesh);
        // A walkable target is kept.
        Assert.True(LuaHelper.CanWalkOffsetPos(0f, 3f, 5f, 5f, out pos));
        Assert.Equal(new Vector3(0f, 0f, 3f), pos);
        // Blocked: the first probe side that is free (right, 2 degrees off) carries the move's projected length.
        Assert.True(LuaHelper.CanWalkOffsetPos(15f, 5f, 5f, 5f, out pos));
        // The move from (5, 5) to (15, 5) is 10 long; turned 2 degrees right it ends at 5 + 10·cos
        // 2° ≈ 14.99 and 5 − 10·sin 2° ≈ 4.65.
        Assert.Equal(14.99f, pos.x, 2);
        Assert.Equal(4.65f, pos.z, 2);
        // Blocked on both sides of the start: no offset.
        Assert.False(LuaHelper.CanWalkOffsetPos(15f, 5.15f, 15f, 5.1f, out pos));
    }

    [Fact]
    public void DebugDrawingDrawsClosedLoops()
    {
        var rect = Drawn(() => LuaHelper.DrawRect(0f, 0f, 1f, 0f, 0f, 2f, 1f));
        AssertClosedLoop(rect, 4);
        // The rectangle spans ±1 in x and ±2 in z at height 1; segments last 0.5 s and are red.
        Assert.Equal(new Vector3(-1f, 1f, -2f), rect[0].Item1);
        Assert.Equal(new Vector3(1f, 1f, 2f), rect[2].Item1);
        Assert.All(rect, l => Assert.Equal(0.5f, l.Item4));
        Assert.Equal(Color.red.ToString(), rect[0].Item3);

        var circle = Drawn(() => LuaHelper.DrawCircle(1f, 0f, 1f, 2f, 0f, 1f, 0f));
        // 37 segments close the circle; each one starts 2 from the centre (1, 0, 1) and is green.
        AssertClosedLoop(circle, 37);
        Assert.All(circle, l => Assert.Equal(2f, Vector3.Distance(l.Item1, new Vector3(1f, 0f, 1f)), 2));
        Assert.Equal(Color.green.ToString(), circle[0].Item3);

        // The sector's radius is R, not the distance to point 2.
        var sector = Drawn(() => LuaHelper.DrawSector(0f, 0f, 10f, 0f, 45f, 3f, 0f));
        AssertClosedLoop(sector, 7);
        // Segment 0 starts at the centre; all later starts lie on the radius 3 arc.
        for (int i = 1; i < sector.Count; i++) Assert.Equal(3f, sector[i].Item1.magnitude, 2);

        var points = Drawn(() => LuaHelper.DrawPoints(new List<Vector3> { Vector3.zero, Vector3.one }, 2f, Color.blue));
        // Two points give a closed loop of two segments, each kept for the given 2 s.
        AssertClosedLoop(points, 2);
        Assert.All(points, l => Assert.Equal(2f, l.Item4));
    }

    [Fact]
    public void TransformLayerAndRenderHelpers()
    {
        EngineLoop.Reset();
        Transform parent = new GameObject("p").transform;
        parent.position = new Vector3(1f, 2f, 3f);
        Transform t = new GameObject("t").transform;
        t.localScale = Vector3.one * 3f;
        LuaHelper.SetParentAndInit(t, parent);
        // SetParentAndInit resets the local position and scale, so the world position becomes the
        // parent's and the scale 1.
        Assert.Equal(parent.position, t.position);
        Assert.Equal(Vector3.one, t.localScale);
        LuaHelper.SetPos(t, 4f, 5f, 6f);
        Assert.Equal(new Vector3(4f, 5f, 6f), t.position);
        LuaHelper.SetPosXZ(t, 7f, 8f);
        LuaHelper.SetPosY(t, 9f);
        Assert.Equal(new Vector3(7f, 9f, 8f), t.position);
        LuaHelper.SetLocalPosition(t, 1f, 1f, 1f);
        // Local (1, 1, 1) under a parent at (1, 2, 3) gives the world position (2, 3, 4).
        Assert.Equal(new Vector3(2f, 3f, 4f), t.position);
        RectTransform rt = (RectTransform)new GameObject("ui", typeof(RectTransform)).transform;
        LuaHelper.SetUIPosition(rt, 10f, 20f);
        Assert.Equal(new Vector2(10f, 20f), rt.anchoredPosition);
        LuaHelper.SetEulerAngles(t, 0f, 90f, 0f);
        Assert.True(Quaternion.Euler(0f, 90f, 0f) == t.rotation);
        LuaHelper.SetEulerAnglesY(t, 45f);
        Assert.Equal(45f, t.eulerAngles.y, 3);
        LuaHelper.SetLocalEulerAngles(t, 10f, 0f, 0f);
        Assert.Equal(10f, t.localEulerAngles.x, 3);
        LuaHelper.SetLocalScale(t, 2f);
        Assert.Equal(Vector3.one * 2f, t.localScale);
        LuaHelper.SetLocalScale(t, 1f, 2f, 3f);
        Assert.Equal(new Vector3(1f, 2f, 3f), t.localScale);
        LuaHelper.SetLocalSize(t, 4f);
        Assert.Equal(Vector3.one * 4f, t.localScale);
        LuaHelper.SetForward(t, 1f, 0f, 0f);
        Assert.True(Vector3.right == t.forward);

        GameObject hidden = new GameObject("hidden", typeof(MeshRenderer));
        hidden.transform.SetParent(parent);
        hidden.SetActive(false);
        LuaHelper.SetLayer(parent.gameObject, 3);
        // SetLayer changes only the object given; its child t keeps layer 0, while the recursive
        // form also reaches the inactive child.
        Assert.Equal(0, t.gameObject.layer);
        LuaHelper.SetLayerRecursively(parent.gameObject, 5);
        Assert.Equal(5, hidden.layer);
        Renderer shown = t.gameObject.AddComponent<MeshRenderer>();
        LuaHelper.SetRenderOrder(parent.gameObject, 7);
        Assert.Equal(7, shown.sortingOrder);
        // SetRenderOrder skips the renderer on the inactive child, which keeps order 0.
        Assert.Equal(0, hidden.GetComponent<Renderer>().sortingOrder);

        Shader old = new Shader("Game/Role"), found = new Shader("Game/Role"), other = new Shader("Other");
        Material mat = new Material(old) { color = Color.red };
        hidden.GetComponent<Renderer>().sharedMaterial = mat;
        Shader.Register(found);
        LuaHelper.ResetShader(parent.gameObject);
        // ResetShader swaps in the registered shader with the same name, even on the inactive
        // child; a material whose shader name is not registered keeps its own shader.
        Assert.Same(found, mat.shader);
        Material unknown = new Material(other);
        shown.sharedMaterial = unknown;
        LuaHelper.ResetShader(t.gameObject);
        Assert.Same(other, unknown.shader);
        LuaHelper.SetShader(parent.gameObject, other);
        Material inst = hidden.GetComponent<Renderer>().sharedMaterial;
        // SetShader puts a new white material with the given shader on each renderer and leaves
        // the original material and its shader untouched.
        Assert.NotSame(mat, inst);
        Assert.Same(other, inst.shader);
        Assert.Equal(Color.white, inst.color);
        Assert.Same(found, mat.shader);
        LuaHelper.GCCollect();
    }

    static AudioClip Clip(int channels)
    {
        AudioClip clip = AudioClip.Create("rec", 3, channels, 8000, false);
        float[] data = new float[3 * channels];
        // Three frames per channel, interleaved, with values 0.1, 0.2 and so on.
        for (int i = 0; i < data.Length; i++) data[i] = (i + 1) / 10f;
        clip.SetData(data, 0);
        return clip;
    }

    [Fact]
    public void SaveWavWritesItsHeaderAndSamplesMonoAndStereo()
    {
        foreach (int channels in new[] { 1, 2 })
        {
            string dir = TempDir();
            LuaHelper.SaveWav(dir, "a.wav", Clip(channels));
            BinaryReader r = new BinaryReader(new MemoryStream(File.ReadAllBytes(dir + "a.wav")));
            Directory.Delete(dir, true);
            Assert.Equal("RIFF", Encoding.ASCII.GetString(r.ReadBytes(4)));
            // The RIFF size counts every byte after its first 8; then a 16-byte fmt chunk for PCM
            // with 16-bit samples, so the byte rate is 8000 · 2 · channels and the block align 2 ·
            // channels.
            Assert.Equal(r.BaseStream.Length - 8, r.ReadInt32());
            Assert.Equal("WAVEfmt ", Encoding.ASCII.GetString(r.ReadBytes(8)));
            Assert.Equal(16, r.ReadInt32());
            Assert.Equal(1, r.ReadInt16());
            Assert.Equal(channels, r.ReadInt16());
            Assert.Equal(8000, r.ReadInt32());
            Assert.Equal(8000 * 2 * channels, r.ReadInt32());
            Assert.Equal(2 * channels, r.ReadInt16());
            Assert.Equal(16, r.ReadInt16());
            Assert.Equal("data", Encoding.ASCII.GetString(r.ReadBytes(4)));
            Assert.Equal(3 * 2 * channels, r.ReadInt32());
            // Each sample is scaled by 32767 and cut toward zero: 0.1 gives 3276.7, stored as
            // 3276; nothing follows the samples.
            for (int i = 0; i < 3 * channels; i++) Assert.Equal((short)((i + 1) / 10f * 32767), r.ReadInt16());
            Assert.Equal(r.BaseStream.Length, r.BaseStream.Position);
        }
    }

    [Fact]
    public void GenerateRoleRebindsPartsToTheBody()
    {
        EngineLoop.Reset();
        GameObject body = new GameObject("body");
        Transform hips = new GameObject("Hips").transform;
        hips.SetParent(body.transform);
        new GameObject("Spine").transform.SetParent(hips);
        GameObject part = new GameObject("coat");
        Transform pHips = new GameObject("Hips").transform;
        pHips.SetParent(part.transform);
        GameObject mesh = new GameObject("CoatMesh", typeof(SkinnedMeshRenderer));
        mesh.transform.SetParent(part.transform);
        SkinnedMeshRenderer smr = mesh.GetComponent<SkinnedMeshRenderer>();
        smr.bones = new[] { pHips };
        smr.rootBone = pHips;

        // With false the part's skinned mesh moves under the new role and its bones are matched by
        // name to the body's; the part's clone is gone after a frame, and the original renderer
        // keeps its own bones.
        GameObject role = LuaHelper.GenerateRole(new[] { body, part }, false);
        EngineLoop.Frame();
        Assert.Null(GameObject.Find("coat(Clone)"));
        SkinnedMeshRenderer moved = role.transform.Find("CoatMesh").GetComponent<SkinnedMeshRenderer>();
        Assert.Same(role.transform.Find("Hips"), moved.bones[0]);
        Assert.Same(role.transform.Find("Hips"), moved.rootBone);
        Assert.Same(pHips, smr.bones[0]);

        GameObject hat = new GameObject("hat", typeof(SkinnedMeshRenderer)); // the mesh on the part's root
        new GameObject("HatBone").transform.SetParent(hat.transform);
        // A part whose skinned mesh is on its root stays as hat(Clone) under the role, without its
        // HatBone child.
        GameObject hatted = LuaHelper.GenerateRole(new[] { body, hat }, false);
        EngineLoop.Frame();
        Assert.NotNull(hatted.transform.Find("hat(Clone)").GetComponent<SkinnedMeshRenderer>());
        Assert.Null(hatted.transform.Find("hat(Clone)/HatBone"));

        // Leaving out the flag removes the body's Hips hierarchy from the role and leaves the
        // moved renderer with no bones.
        GameObject optimized = LuaHelper.GenerateRole(new[] { body, part });
        Assert.Null(optimized.transform.Find("Hips"));
        Assert.Empty(optimized.transform.Find("CoatMesh").GetComponent<SkinnedMeshRenderer>().bones);

        System.Reflection.Assembly asm = typeof(Assert).Assembly;
        // Given an assembly file's path, ReflectionDll returns that assembly's full name.
        Assert.Equal(asm.FullName, LuaHelper.ReflectionDll(asm.Location));
        Assert.Null(LuaHelper.CommonFunc("any"));
    }
}
