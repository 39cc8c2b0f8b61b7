using UnityEngine;

public class Define {
    public static string PLATFORM_NAME {
        get { return "android"; }
    }
    /// <summary>
    /// 当前平台安装包路径
    /// </summary>
    public static string streamPath =
        string.Format("{0}/{1}/", Application.streamingAssetsPath, PLATFORM_NAME);
    public static string streamUrl =
        string.Format("{0}/{1}/", Application.streamingAssetsPath, PLATFORM_NAME);
    /// <summary>
    /// 当前平台更新资源路径
    /// </summary>
    public static string persistentPath =
        string.Format("{0}/{1}/", Application.persistentDataPath, PLATFORM_NAME);
    public static string persistentUrl =
        string.Format("file:///{0}/{1}/", Application.persistentDataPath, PLATFORM_NAME);

    /// <summary>
    /// Used by CustomLuaClient when persistentPath comes out empty.
    /// </summary>
    public static string fixedPersistentPath =
        string.Format("{0}/{1}/", PersistentDataUtil.persistentDataPath, PLATFORM_NAME);
    public static string fixedPersistentUrl =
        string.Format("file:///{0}/{1}/", PersistentDataUtil.persistentDataPath, PLATFORM_NAME);
    /// <summary>
    /// 安卓包内资源路径
    /// </summary>
    public static string streamAbFilePath =
        string.Format("{0}!assets/{1}/", Application.dataPath, PLATFORM_NAME);
    /// <summary>
    /// Reference UI resolution, 1280 by 720.
    /// </summary>
    public static float UI_WIDTH = 1280;
    public static float UI_HEIGHT = 720;
}
