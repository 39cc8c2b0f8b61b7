using UnityEngine;

/// <summary>
/// The persistent data folder fixed once: Application.persistentDataPath as read the first time.
/// </summary>
public class PersistentDataUtil
{
    private static string _persistentDataPath;

    public static string persistentDataPath
    {
        get
        {
            if (null == _persistentDataPath)
            {
                _persistentDataPath = Application.persistentDataPath;
            }
            return _persistentDataPath;
        }
    }
}
