using UnityEngine;

/// <summary>
/// The scene's entry object: starts the hot-update Lua client and the resources, and drives the timers.
/// </summary>
public class Main : MonoBehaviour
{
    public static Main Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        gameObject.AddComponent<CustomLuaClient>();
        CSResourceManager.Init(() => Debug.Log("Preload finished"));
    }

    void Update()
    {
        TimerManager.UpdateTime();
        TimerManager.Instance.Update();
    }
}
