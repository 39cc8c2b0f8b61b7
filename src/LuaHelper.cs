/*
 * A static facade of helpers for Lua scripts: file and directory access, hashing and encoding,
 * transform and UI setters, UI event hookup, lightmap restore, A* navmesh walkability queries,
 * debug line drawing and WAV saving. Most methods forward to Util, IOUtil, StringUtil, MD5Util or
 * Unity APIs, but a few keep shared static state. SetNodePathData fills the nodeFlag set and loads
 * graph data into A*. CanWalk, GetWalkLayer and CanWalkOffsetPos then query the first graph and
 * treat a node as walkable only if its flags are in that set. The drawing methods build points in
 * the shared _posList and pass them to DrawPoints, which draws them as a closed loop.
 */
using System;
using UnityEngine;
using System.Security;
using System.Collections.Generic;
using LuaInterface;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine.UI;
using UnityEngine.Events;
using HedgehogTeam.EasyTouch;
using Pathfinding;
using UnityEngine.Rendering;
using ZXing;
using ZXing.QrCode;

using Pathfinding.Serialization;

public class LuaHelper {

	/// <summary>
	/// Each value is copied from Define once, when the class is first initialised, so later changes
	/// to the Define fields are not seen here.
	/// </summary>
	public static string PLATFORM_NAME = Define.PLATFORM_NAME;
	public static string streamPath = Define.streamPath;
	public static string streamUrl = Define.streamUrl;
	public static string persistentPath = Define.persistentPath;
	public static string persistentUrl = Define.persistentUrl;
    public static string fixedPersistentPath = Define.fixedPersistentPath;
    public static string fixedPersistentUrl = Define.fixedPersistentUrl;
    public static string streamAbFilePath = Define.streamAbFilePath;

    public static float UI_WIDTH = Define.UI_WIDTH;
    public static float UI_HEIGHT = Define.UI_HEIGHT;
	public static bool isOpenZbsDebugger = LuaConst.openZbsDebugger;
    public static bool enableSDK = false;
    public static bool isTest = false;
    public static bool isOpenGuide = false;

    public static void ResetShader(GameObject go)
    {
        Util.ResetShader(go);
    }

    public static long GetCrc(byte[] bytes)
    {
        return CRC.Crc32.GetCrc32(bytes);
    }

    [LuaByteBufferAttribute]
    public static byte[] ReadAllBytes(string path)
    {
        return IOUtil.ReadAllBytes(path);
    }

    public static string WriteAllBytes(string path, byte[] bs)
    {
        return IOUtil.WriteAllBytes(path, bs);
    }

    public static string WriteAllText(string path, string content)
    {
        return IOUtil.WriteAllText(path, content);
    }

    public static string ReadAllText(string path)
    {
        return IOUtil.ReadAllText(path);
    }

    public static bool IsFileExists(string path) {
        return IOUtil.IsFileExists(path);
    }

    public static bool IsDirectoryExists(string path) {
        return IOUtil.IsDirectoryExists(path);
    }

    public static void CreateDirectory(string directory) {
        IOUtil.CreateDirectory(directory);
    }

    public static void AddSearchBundle(AssetBundle bundle) {
        LuaFileUtils.Instance.AddSearchBundle(bundle);
    }

    public static void AddScrollRectHandler(GameObject go, Action<GameObject, Vector2> callback)
    {
        // Does nothing when either argument is null; a missing ScrollRect is logged and skipped as
        // well.
        if (null == go || null == callback) {
            return;
        }
        ScrollRect scrollView = go.GetComponent<ScrollRect>();
        if (null == scrollView) {
            Debug.LogError("未找到ScrollRect   " + go.name);
            return;
        }
        // The closure captures go, so the callback is told which scroll view moved along with its
        // normalized position.
        scrollView.onValueChanged.AddListener(
            delegate(Vector2 normalpos)
            {
                callback(go, normalpos);
            }
        );
    }

    public static void RemoveScrollRectHandler(GameObject go)
    {
        if (null == go) {
            return;
        }

        ScrollRect scrollView = go.GetComponent<ScrollRect>();
        if (null == scrollView) {
            Debug.LogError("未找到ScrollRect   " + go.name);
            return;
        }
        // Removes every listener added at runtime, including any added by other code, not just
        // those from AddScrollRectHandler; listeners set in the Inspector are kept.
        scrollView.onValueChanged.RemoveAllListeners();
    }

    public static void AddInputOnValueChangedHandler(InputField input, Action<string> callback)
    {
        if (input == null || callback == null)
            return;
        input.onValueChanged.AddListener(callback.Invoke);
    }

    public static void RemoveInputOnValueChangedHandler(InputField input, Action<string> callback)
    {
        if (input == null || callback == null)
            return;
        // callback.Invoke makes a new delegate here, but with the same target and method as the
        // one added, which lets RemoveListener match it.
        input.onValueChanged.RemoveListener(callback.Invoke);
        
    }

    public static void AddInputOnEndEditHandler(InputField input, Action<string> callback)
    {
        if (input == null || callback == null)
            return;
        input.onEndEdit.AddListener(callback.Invoke);
    }

    public static void RemoveInputOnEditHandler(InputField input, Action<string> callback)
    {
        if (input == null || callback == null)
            return;
        input.onEndEdit.RemoveListener(callback.Invoke);
    }

    public static void AddInputIIOnValueChangedHandler(InputFieldII input, Action<string> callback)
    {
        if (input == null || callback == null)
            return;
        input.onValueChange.AddListener(callback.Invoke);
    }

    public static void RemoveInputOnValueChangedHandler(InputFieldII input, Action<string> callback) {
        if (input == null || callback == null)
            return;
        input.onValueChange.RemoveListener(callback.Invoke);
    }

    public static void AddInputIIOnEndEditHandler(InputFieldII input, Action<string> callback)
    {
        if (input == null || callback == null)
            return;
        input.onEndEdit.AddListener(callback.Invoke);
    }

    public static void RemoveInputIIOnEditHandler(InputFieldII input, Action<string> callback) {
        if (input == null || callback == null)
            return;
        input.onEndEdit.RemoveListener(callback.Invoke);
    }

    public static void DeleteDirectory(string path, bool recursive)
    {
        IOUtil.DeleteDirectory(path, recursive);
    }

    public static void DeleteFile(string path)
    {
        IOUtil.DeleteFile(path);
    }
    /// <summary>
    /// 将光照贴图信息保存到GO场景组件里
    /// goname|LightmapIndex|x,y,z,w
    /// </summary>
    /// <param name="go"></param>
    public static void SetGoLightmapInfo(GameObject go, string s)
    {
        // Cleared on the first child index that is out of range, and then every remaining line is
        // skipped.
        bool validData = true;
        Transform transform = go.transform;

        // Each line has the form childPath|lightmapIndex|x,y,z,w. For example "0>2|1|0.5,0.5,0,0"
        // gives the renderer on go.GetChild(0).GetChild(2) lightmapIndex 1 and scaleOffset
        // (0.5,0.5,0,0).
        string[] lineStrs = s.Split('\n');
        for (int lineIdx = 0; lineIdx < lineStrs.Length; lineIdx++)
        {
            string[] fields = lineStrs[lineIdx].Split('|');
            for (int i = 0; i < fields.Length; ++i)
            {
                // The path is a chain of child indices separated by '>', walked from go downward;
                // only the last transform in the chain has its Renderer read.
                string[] childPath = fields[0].Split('>');
                Renderer r = null;
                Transform objTrans = transform;
                for (int k = 0; k < childPath.Length; ++k)
                {
                    int childIdx = StringUtil.Str2Int(childPath[k]);
                    if (childIdx >= objTrans.childCount)
                    {
                        validData = false;
                        Debugger.LogError("场景对象于光照贴图数据不一致");
                        break;
                    }
                    objTrans = objTrans.GetChild(childIdx);
                    if(k == childPath.Length - 1)
                    {
                        r = objTrans.GetComponent<Renderer>();
                    }
                }
                // A bad path stops all processing, while a target without a Renderer only skips to
                // the next line.
                if (!validData || null == r)
                {
                    break;
                }
                int lightmapIdx = StringUtil.Str2Int(fields[1]);
                string[] scaleOffsetStrs = fields[2].Split(',');
                Vector4 lightmapScale = Vector4.zero;
                for (int j = 0; j < scaleOffsetStrs.Length; ++j)
                {
                    lightmapScale.x = StringUtil.Str2Float(scaleOffsetStrs[0]);
                    lightmapScale.y = StringUtil.Str2Float(scaleOffsetStrs[1]);
                    lightmapScale.z = StringUtil.Str2Float(scaleOffsetStrs[2]);
                    lightmapScale.w = StringUtil.Str2Float(scaleOffsetStrs[3]);
                }
                r.lightmapIndex = lightmapIdx;
                r.lightmapScaleOffset = lightmapScale;
            }
            if (!validData)
                break;
        }
    }

    public static void SetLightmapTexs(Texture2D[] texs)
    {
        // Each texture becomes the light colour map of one LightmapData, so its position in texs
        // is the lightmapIndex a renderer must carry, as set by SetGoLightmapInfo.
        LightmapSettings.lightmapsMode = LightmapsMode.NonDirectional;
        // A null array clears all scene lightmaps.
        if(texs == null)
        {
            LightmapSettings.lightmaps = null;
            return;
        }
        List<LightmapData> datas = new List<LightmapData>();
        for(int i = 0;i < texs.Length; ++i)
        {
            LightmapData data = new LightmapData();
            data.lightmapLight = texs[i];
            datas.Add(data);
        }
        LightmapSettings.lightmaps = datas.ToArray();
    }

    /// <summary>
    /// With no filtering constraint, PointOnNavmesh returns whatever node lies under the point,
    /// walkable or not; walkability is then decided only by the nodeFlag set.
    /// </summary>
    static NNConstraint _nNConstraintNone = NNConstraint.None;

    public static bool CanWalk(float x, float z)
    {
        // The height is fixed at 0, so only x and z choose the point.
        Vector3 pos = new Vector3(x, 0f, z);
        AstarPath apath = AstarPath.active;
        if (null == apath)
        {
            return false;
        }

        if (apath.graphs.Length == 0)
        {
            Debug.Log("请点选AstarPathing组件");
            return false;
        }

        NavGraph graph = apath.graphs[0];
        RecastGraph recastGraph = graph as RecastGraph;
        GraphNode node = recastGraph.PointOnNavmesh(pos, _nNConstraintNone);
        // Returns true when the point is off the navmesh (null node) or when the node's flags are
        // in the set registered through SetNodePathData.
        return node == null || CheckNodeFlag(node.Flags);
    }

    public static uint GetWalkLayer(float x, float z)
    {
        Vector3 pos = new Vector3(x, 0f, z);
        AstarPath apath = AstarPath.active;
        if (null == apath)
        {
            return 0;
        }

        if (apath.graphs.Length == 0)
        {
            return 0;
        }

        NavGraph graph = apath.graphs[0];
        RecastGraph recastGraph = graph as RecastGraph;
        GraphNode node = recastGraph.PointOnNavmesh(pos, _nNConstraintNone);
        if (node != null)
        {
            // The raw flags of the node under the point. 0 is returned for no A* instance, no
            // graphs or no node, so a caller can't tell these apart from a node whose flags are 0.
            return node.Flags;
        }
        return 0;
    }

    /// <summary>
    /// 获取可行走面(用于跳跃闪现的偏移修正)
    /// </summary>
    /// <param name="targetposX"></param>
    /// <param name="targetposZ"></param>
    /// <param name="startX"></param>
    /// <param name="startZ"></param>
    /// <param name="OffsetPos">可行走的点</param>
    /// <returns></returns>
    public static bool CanWalkOffsetPos(float targetposX, float targetposZ, float startX, float startZ, out Vector3 OffsetPos)
    {
        Vector3 pos = new Vector3(targetposX, 0f, targetposZ);
        Vector3 startpos = new Vector3(startX, 0f, startZ);
        // Both early false returns leave OffsetPos at the start point.
        OffsetPos = startpos;
        AstarPath apath = AstarPath.active;
        if (null == apath)
        {
            return false;
        }

        if (apath.graphs.Length == 0)
        {
            Debug.Log("请点选AstarPathing组件");
            return false;
        }

        //取出目标方向
        NavGraph graph = apath.graphs[0];
        RecastGraph recastGraph = graph as RecastGraph;
        GraphNode node = recastGraph.PointOnNavmesh(pos,_nNConstraintNone);
        // If the target itself passes the walkability check, it is returned unchanged.
        if (node == null || CheckNodeFlag(node.Flags))
        {
            OffsetPos = pos;
            return true;
        }

        Vector3 dir = pos - startpos;
        // Yaw of the jump direction in degrees, measured around the Y axis.
        float dirYaw = Quaternion.LookRotation(dir.normalized).eulerAngles.y;

        Vector3 probePos = new Vector3();
        Quaternion probeRot = new Quaternion();
        // Probes sit 0.02 units from the start, so the sweep tests headings next to the start
        // point, not points near the target.
        Vector3 probeOffset = new Vector3(0, 0, 0.02f);
        // First tests almost perpendicular to the right (+89 degrees). The left side (-89 degrees)
        // is tested only if the right fails, so the right side wins when both are open.
        probeRot.eulerAngles = new Vector3(0f, dirYaw + 89f, 0f);
        probePos = probeRot * probeOffset + startpos;
        node = recastGraph.PointOnNavmesh(probePos, _nNConstraintNone);
        bool brightCanmove = node == null || CheckNodeFlag(node.Flags);
        bool bleftCanmove = !brightCanmove;
        if (!brightCanmove)
        {
            probeRot.eulerAngles = new Vector3(0f, dirYaw - 89f, 0f);
            probePos = probeRot * probeOffset + startpos;
            node = recastGraph.PointOnNavmesh(probePos, _nNConstraintNone);
            bleftCanmove = node == null || CheckNodeFlag(node.Flags);
        }

        if (!brightCanmove && !bleftCanmove)
            return false;


        // Sweeps the chosen side from 2 to 88 degrees off the jump direction in steps of 2 (44
        // probes) and stops at the first heading that passes.
        for (float f = 2.0f; f < 90.0f; f += 2f)
        {
            if(brightCanmove)
                probeRot.eulerAngles = new Vector3(0f, dirYaw + f, 0f);
            else
            {
                probeRot.eulerAngles = new Vector3(0f, dirYaw - f, 0f);
            }
            Vector3 candidatePos = probeRot * probeOffset + startpos;
            node = recastGraph.PointOnNavmesh(candidatePos, _nNConstraintNone);
            // If no heading passes, the false return leaves OffsetPos at the last candidate
            // probed, not at the start.
            OffsetPos = candidatePos;
            if (node == null || CheckNodeFlag(node.Flags))
            {
                //投射修正
                Vector3 tDir = (candidatePos - startpos).normalized;
                // Projects the full jump vector onto the found heading, keeping its length along
                // that heading. For a jump of 5 along +z and a heading of 10 degrees, the dot is
                // about 4.92, giving about (0.85, 0, 4.85) from the start.
                OffsetPos = startpos + tDir * Vector3.Dot(tDir, dir);
                node = recastGraph.PointOnNavmesh(OffsetPos, _nNConstraintNone);
                // If the projected point lands on a node that fails the check, the short 0.02
                // candidate is used; the method still returns true in that case.
                if (node != null && !CheckNodeFlag(node.Flags))
                    OffsetPos = candidatePos;
                return true;
            }
        }
        return false;
    }

    private static bool CheckNodeFlag(uint curFlag)
    {
        // Only the keys matter; the stored value is always 1.
        return nodeFlag.ContainsKey(curFlag);
    }

    #region 寻路数据
    //寻路flag存储
    static Dictionary<uint, int> nodeFlag = new Dictionary<uint, int>();
    //传入寻路flag
    public static void SetNodePathData(object obj, object _nodeFlags = null)
    {
        // With null flags the previous set is kept, so graph data can be reloaded without passing
        // the flags again.
        if (_nodeFlags != null)
        {
            //保存flag
            object[] objs = (_nodeFlags as LuaTable).ToArray();
            nodeFlag.Clear();
            for (int i = 0; i < objs.Length; ++i)
            {
                // Each Lua entry goes through ToString and uint.Parse, so every entry must print
                // as a non-negative integer or Parse throws. A duplicate value throws from
                // Dictionary.Add.
                nodeFlag.Add(uint.Parse(objs[i].ToString()), 1);
            }
        }

        AstarPath astarPath;
        //ios环境，下面这段代码，有些时刻会找不到AstarPath.active(报空),没有定位，只能reg的时候保存AstarPath.active
        if (null == AstarPath.active)
        {
            // The new object survives scene loads, so the A* instance and its loaded graphs stay
            // across scenes.
            GameObject go = new GameObject("A*");
            GameObject.DontDestroyOnLoad(go);
            astarPath = go.AddComponent<AstarPath>();
        }
        else
        {
            astarPath = AstarPath.active;
        }

        // obj must be a byte array of serialized graph data; any other type throws
        // InvalidCastException here.
        byte[] bytes = (byte[])obj;

        // Deserialization runs as an A* work item, which returns true so it counts as done after
        // one call. Bad data is only logged, and the existing graphs stay as they were.
        AstarPath.active.AddWorkItem(new AstarPath.AstarWorkItem(
        (bool force) =>
        {
            AstarSerializer sr = new AstarSerializer(astarPath.astarData);
            if (sr.OpenDeserialize(bytes))
            {
                astarPath.astarData.DeserializeGraphsPart(sr);
                sr.CloseDeserialize();
            }
            else
            {
                Debug.LogError("Invalid data file (cannot read zip).\nThe data is either corrupt or it was saved using a 3.0.x or earlier version of the system");
            }
            return true;
        }));
        // Forces the queued item to run now, so the graphs are loaded by the time this method
        // returns and the walk queries can use them.
        AstarPath.active.FlushWorkItems(true, false);
    }
    #endregion
    //画出矩形
    public static void DrawRect(float x0, float z0, float x1, float z1, float x2, float z2, float y)
    {
        DrawRect(x0, z0, x1, z1, x2, z2, y, 1f, 0f, 0f);
    }
    static List<Vector3> _posList = new List<Vector3>();
    public static void DrawRect(float x0, float z0, float x1, float z1, float x2, float z2, float y, float red, float green, float blue)
    {
        // (x0,z0) is the centre, and the offsets to points 1 and 2 are half-extents along the
        // rectangle's two axes. For centre (0,0), point 1 (1,0) and point 2 (0,2), the corners are
        // (-1,-2), (1,-2), (1,2) and (-1,2).
        float dx1 = x1 - x0;
        float dz1 = z1 - z0;
        float dx2 = x2 - x0;
        float dz2 = z2 - z0;

        // _posList is shared by all the Draw methods and is cleared first, so each call draws only
        // its own points.
        _posList.Clear();
        _posList.Add(new Vector3(x0 - dx2 - dx1, y, z0 - dz2 - dz1));
        _posList.Add(new Vector3(x0 - dx2 + dx1, y, z0 - dz2 + dz1));
        _posList.Add(new Vector3(x0 + dx2 + dx1, y, z0 + dz2 + dz1));
        _posList.Add(new Vector3(x0 + dx2 - dx1, y, z0 + dz2 - dz1));

        DrawPoints(_posList, red, green, blue);
    }

    //画出圆
    public static void DrawCircle(float x, float y, float z, float r)
    {
        DrawCircle(x, y, z, r, 1f, 0f, 0f);
    }
    public static void DrawCircle(float x, float y, float z, float r, float red, float green, float blue)
    {
        _posList.Clear();
        Quaternion rotation = new Quaternion();
        Vector3 center = new Vector3(x, y, z);
        Vector3 v0 = new Vector3(0.0f, 0.0f, r);
        // Angles 0 to 360 inclusive in steps of 10 give 37 points, the first and last equal;
        // DrawPoints also joins the last point to the first.
        for (float angle = 0.0f; angle <= 360.0f; angle = angle + 10.0f)
        {
            rotation.eulerAngles = new Vector3(0f, angle, 0f);
            _posList.Add(rotation * v0 + center);
        }
        DrawPoints(_posList, red, green, blue);
    }

    //画出扇形
    public static void DrawSector(float x1, float z1, float x2, float z2, float angle, float R, float y)
    {
        DrawSector(x1, z1, x2, z2, angle, R, y, 1f, 0f, 0f);
    }

    public static void DrawSector(float x1, float z1, float x2, float z2, float angle, float R, float y, float red, float green, float blue)
    {
        _posList.Clear();
        Vector3 center = new Vector3(x1, y, z1);
        // The centre comes first, so the closing segment DrawPoints adds from the last arc point
        // back to the centre draws the second radius.
        _posList.Add(center);
        Vector3 dir = new Vector3(x2 - x1, 0, z2 - z1).normalized * R;
        // Rotates the direction by half the angle so the arc spans the sector evenly around the
        // original heading; the radius is R, whatever the distance from point 1 to point 2.
        dir = Quaternion.Euler(new Vector3(0, -(angle / 2), 0)) * dir;
        float baseangle = Vector3.Angle(Vector3.right, dir) - angle / 2;
        for (float curangle = 0f; ; curangle += 10f)
        {
            // The last step is clamped to exactly angle, so the arc ends on the sector edge. For a
            // 45-degree sector the offsets are 0, 10, 20, 30, 40 and 45.
            if (curangle > angle)
            {
                curangle = angle;
            }
            Vector3 arcOffset = Quaternion.Euler(new Vector3(0, curangle, 0)) * dir;
            _posList.Add(center + arcOffset);
            // Exact float comparison works because curangle was just assigned angle itself; a zero
            // or negative angle ends after a single arc point.
            if (curangle == angle)
            {
                break;
            }
        }
        DrawPoints(_posList, red, green, blue);
    }
    //连接各个点（清除缓存点列表）
    public static void DrawPoints(List<Vector3> posList, float r = 1f, float g = 0f, float b = 0f)
    {
        // Colour components default to red, and lines last DURATION seconds.
        DrawPoints(posList, DURATION, new Color(r, g, b));
    }
    /// <summary>
    /// Draws a closed loop by joining the last point back to the first, for the given duration.
    /// </summary>
    public static void DrawPoints(List<Vector3> posList, float duration, Color color)
    {
        for (int i = 0; i < posList.Count; i++)
        {
            int nextIdx = i + 1;
            if (nextIdx == posList.Count)
            {
                // Wrapping to index 0 closes the loop; a single point draws a zero-length line to
                // itself.
                nextIdx = 0;
            }
            Debug.DrawLine(posList[i], posList[nextIdx], color, duration);
        }
    }

    private static GraphHitInfo hit;
    /// <summary>
    /// Seconds each debug line stays visible in the Scene view.
    /// </summary>
    private const float DURATION = 0.5f;

    public static string GetMD5(string input)
    {
        MD5 md5Hash = new MD5CryptoServiceProvider();
        // Encoding.Default depends on the platform, so non-ASCII input can give different hashes
        // on different systems.
        byte[] output = md5Hash.ComputeHash(System.Text.Encoding.Default.GetBytes(input));

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < output.Length; i++)
        {
            // "x2" writes each byte as two lowercase hex digits, so the result is always 32
            // characters.
            sb.Append(output[i].ToString("x2"));
        }
        return sb.ToString();
    }

    public static void CheckCreateDirectory(string dir) {
        if (!Directory.Exists(dir)) {
            Directory.CreateDirectory(dir);
        }
    }

    public static void GCCollect() {
        GC.Collect();
    }

    public static void SetParentAndInit(Transform t, Transform tParent) {
        // Passing false keeps local values instead of world placement, and the resets that follow
        // put t exactly at the parent's origin with no rotation and unit scale.
        t.SetParent(tParent, false);
        t.localPosition = Vector3.zero;
        t.localEulerAngles = Vector3.zero;
        t.localScale = Vector3.one;
    }

    public static void SetPos(Transform t, float x, float y, float z) {
        t.position = new Vector3(x, y, z);
    }

    public static void SetPosXZ(Transform t, float x, float z) {
        // Keeps the current world height and changes only x and z.
        t.position = new Vector3(x, t.position.y, z);
    }

    public static void SetPosY(Transform t, float y)
    {
        t.position = new Vector3(t.position.x, y, t.position.z);
    }

    public static void SetLocalPosition(Transform t, float x, float y, float z) {
        t.localPosition = new Vector3(x, y, z);
    }

    public static void SetUIPosition(RectTransform rt, float x, float y) {
        rt.anchoredPosition = new Vector2(x, y);
    }

    public static void SetEulerAngles(Transform t, float x, float y, float z) {
        t.eulerAngles = new Vector3(x, y, z);
    }

    public static void SetEulerAnglesY(Transform t, float y)
    {
        // Keeps the x and z angles as Unity reports them and replaces only the yaw.
        t.eulerAngles = new Vector3(t.eulerAngles.x, y, t.eulerAngles.z);
    }

    public static void SetLocalEulerAngles(Transform t, float x, float y, float z) {
        t.localEulerAngles = new Vector3(x, y, z);
    }


    public static void SetLocalScale(Transform t, float scale) {
        t.localScale = new Vector3(scale, scale, scale);
    }

    public static void SetLocalScale(Transform t, float x, float y, float z) {
        t.localScale = new Vector3(x, y, z);
    }

    public static void SetLocalSize(Transform t, float size) {
        t.localScale = new Vector3(size, size, size);
    }

    public static void SetForward(Transform t, float x, float y, float z) {
        t.forward = new Vector3(x, y, z);
    }

    static List<Renderer> _tempRendererList = new List<Renderer>();
    public static void SetRenderOrder(GameObject go, int order) {
        if (null == go) {
            return;
        }
        _tempRendererList.Clear();
        // Includes go itself and its active descendants; inactive children are left unchanged.
        go.GetComponentsInChildren<Renderer>(_tempRendererList);
        for (int i = 0; i < _tempRendererList.Count; i++) {
            _tempRendererList[i].sortingOrder = order;
        }
    }

    /// <summary>
    /// 保存一个录音文件
    /// </summary>
    /// <param name="path"></param>
    /// <param name="fileName"></param>
    /// <param name="clip"></param>
    public static void SaveWav(string path,string fileName,AudioClip clip) {
        CheckCreateDirectory(path);
        //获取文件名和文件路径 
        string filePath = path + fileName;
        // The file is created or truncated, and the directory is created first by
        // CheckCreateDirectory. path and fileName are joined with no separator, so path must end
        // with one.
        FileStream filestream = new FileStream(filePath, FileMode.Create);
        byte emptyByte = new byte();
        // 44 placeholder bytes reserve the header, so the sample data starts at offset 44. The
        // header is written over them after the data, once the final length is known.
        for (int i = 0; i < 44; i++)  //为wav文件头留出空间
        {
            filestream.WriteByte(emptyByte);
        }
        using (filestream)
        {
            // clip.samples counts frames per channel, so the interleaved data of all channels needs
            // samples times channels values.
            float[] samples = new float[clip.samples * clip.channels];//创建样本数组 樣本数量等于audioclip的长度，和streaming是否打开有关

            clip.GetData(samples, 0);//实际上是给数组samples中填入数据
            Int16[] intData = new Int16[samples.Length];

            //converting in 2 float[] steps to Int16[], //then Int16[] to Byte[]
            Byte[] bytesData = new Byte[samples.Length * 2];
            //bytesData array is twice the size of
            //dataSource array because a float converted in Int16 is 2 bytes.
            int rescaleFactor = 32767; //to convert float to Int16 

            for (int i = 0; i < samples.Length; i++)
            {
                // Each float sample from -1 to 1 is scaled to a 16-bit value; 0.5 becomes 16383.
                intData[i] = (short)(samples[i] * rescaleFactor);
                Byte[] byteArr = new Byte[2];
                byteArr = BitConverter.GetBytes(intData[i]);
                // BitConverter uses the machine's byte order, which is little-endian on the usual
                // targets, as WAV requires.
                byteArr.CopyTo(bytesData, i * 2);
            }
            filestream.Write(bytesData, 0, bytesData.Length);

            int hz = clip.frequency;
            int channels = clip.channels;

            //复位
            filestream.Seek(0, SeekOrigin.Begin);
            //ChunkID  
            Byte[] riff = System.Text.Encoding.UTF8.GetBytes("RIFF");
            filestream.Write(riff, 0, 4);//这里的0是(0,4)左开右闭区间 是从第0位字节到第4位字节，也就是的第一位到第四位字节，是从0开始算的  
            //ChunkSize 这里没有考虑大于2GB的情况  
            Byte[] chunkSize = BitConverter.GetBytes(filestream.Length - 8);
            filestream.Write(chunkSize, 0, 4);

            Byte[] wave = System.Text.Encoding.UTF8.GetBytes("WAVE");
            filestream.Write(wave, 0, 4);
            // fmt  
            Byte[] fmt = System.Text.Encoding.UTF8.GetBytes("fmt ");
            filestream.Write(fmt, 0, 4);
            // Subchunk1Size  
            Byte[] subChunk1 = BitConverter.GetBytes(16);
            filestream.Write(subChunk1, 0, 4);
            // AudioFormat 音频格式，1为PCM  
            UInt16 pcmFormat = 1;
            Byte[] audioFormat = BitConverter.GetBytes(pcmFormat);
            filestream.Write(audioFormat, 0, 2);
            // NumChannels  
            Byte[] numChannels = BitConverter.GetBytes(channels);
            // channels is an int, so only its first two bytes are written, which on a
            // little-endian machine holds counts up to 65535.
            filestream.Write(numChannels, 0, 2);
            // SampleRate 采样率 8000 11025 22050 44100
            Byte[] sampleRate = BitConverter.GetBytes(hz);
            filestream.Write(sampleRate, 0, 4);
            // ByteRate  
            Byte[] byteRate = BitConverter.GetBytes(hz * channels * 2);
            filestream.Write(byteRate, 0, 4);

            // Bytes per frame of all channels, 4 for 16-bit stereo.
            UInt16 blockAlign = (ushort)(channels * 2);
            filestream.Write(BitConverter.GetBytes(blockAlign), 0, 2);

            UInt16 bps = 16;
            Byte[] bitsPerSample = BitConverter.GetBytes(bps);
            filestream.Write(bitsPerSample, 0, 2);

            Byte[] datastring = System.Text.Encoding.UTF8.GetBytes("data");
            filestream.Write(datastring, 0, 4);

            // Size of the PCM data alone, 2 bytes per stored sample.
            Byte[] subChunk2 = BitConverter.GetBytes(samples.Length * 2);
            filestream.Write(subChunk2, 0, 4);

            filestream.Close();
        }
    }

    public static string HashString(string str)
    {
        return MD5Util.HashString(str, null);
    }

    public static string HashFile(string fileName)
    {
        return MD5Util.HashFile(fileName);
    }

    public static string HashBytes(byte[] bytes)
    {
        return MD5Util.HashBytes(bytes);
    }

    public static string URLEncode(string str)
    {
        return StringUtil.URLEncode(str);
    }

    public static string ToBase64String(byte[] bytes)
    {
        return StringUtil.ToBase64String(bytes);
    }

    public static byte[] FromBase64String(string str)
    {
        return StringUtil.FromBase64String(str);
    }

    public static object CommonFunc(string command)
    {
        return null;
    }

    public static string ReflectionDll(string path)
    {
        return Util.ReflectionDll(path);
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
    }

    static List<Transform> _tmpTList = new List<Transform>();
    public static void SetLayerRecursively(GameObject go, int layer)
    {
        // The true argument includes inactive children, and go's own Transform is in the list, so
        // the root changes layer too.
        go.GetComponentsInChildren<Transform>(true, _tmpTList); 
        for (int i = 0; i < _tmpTList.Count; i++)
        {
            _tmpTList[i].gameObject.layer = layer;
        }
        // Cleared afterwards, so the shared list doesn't keep transforms alive between calls.
        _tmpTList.Clear();
    }

    public static int CompareVersion(string ver1, string ver2)
    {
        return StringUtil.CompareVersion(ver1, ver2);
    }
    static List<GraphicRaycaster> _tmpGraphicRaycasterList = new List<GraphicRaycaster>();
    public static void SetGraphicRaycasterEnabled(GameObject go, int flag) {
        // Only 1 enables; any other value disables.
        bool mFlag = (flag == 1)?true:false;
        _tmpGraphicRaycasterList.Clear();
        // Includes inactive children as well as go itself.
        go.GetComponentsInChildren<GraphicRaycaster>(true, _tmpGraphicRaycasterList);
        for (int i = 0; i < _tmpGraphicRaycasterList.Count; i++) {
            _tmpGraphicRaycasterList[i].enabled = mFlag;
        }
    }

    public static GameObject GenerateRole(GameObject[] gos) {
        return Util.GenerateRole(gos, true);
    }

    public static GameObject GenerateRole(GameObject[] gos, bool isOptimizeGameObjects)
    {
        return Util.GenerateRole(gos, isOptimizeGameObjects);
    }

    static List<Renderer> _tmpRendererList = new List<Renderer>();
    public static void SetShader(GameObject go, Shader shader) {
        go.GetComponentsInChildren<Renderer>(true, _tmpRendererList);
        for (int i = 0; i < _tmpRendererList.Count; i++) {
            // Renderer.materials returns per-renderer instances, so the shader and white colour
            // change only this object, not shared material assets.
            Material[] mats = _tmpRendererList[i].materials;
            foreach (var mat in mats)
            {
                mat.shader = shader;
                mat.color = Color.white;
            }
        }
    }

    static List<string> _tmpStrList = new List<string>();
    public static void AddDropdownOptions(Dropdown dd, string[] strOptions)
    {
        _tmpStrList.Clear();
        _tmpStrList.AddRange(strOptions);
        // Adds after any existing options; nothing already in the dropdown is removed.
        dd.AddOptions(_tmpStrList);
    }

    public static bool isFightEditorMode = false;
}
