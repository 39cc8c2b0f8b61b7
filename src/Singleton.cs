using System;

/// <summary>
/// Base class for lazy singletons.
/// Example:
///  /Assets
///      /Scirpts
///          /Managers
///              - NetManager.cs
/// 
/// The pseduo code for NetManager derived from
/// Singletone<NetManager>
///     - NetManager has a public parameterless constructor
///     - When the user calls NetManager.Instance it will instantiate it
///       if it does not exist, and other wise return the existing
///       instantiated version.  Instantiation triggers Init().
///
/// </summary>
/// <typeparam name="T">Type of the lazy singleton</typeparam>
public class Singleton<T> where T : new()
{
    // The static variable in a generic class is specific to each
    // closed generic type, so each Singleton<T> holds its own instance.
    static T _instance;

    /// <summary>
    /// Init runs inside the base constructor, before the derived constructor body, so derived
    /// fields set in the constructor are not yet assigned there.
    /// </summary>
    protected Singleton() 
    { 
        Init();
    }

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    virtual protected void Init()  { }


    /// <summary>
    /// Instance accessor.  If this is the first time calling, then instantiate the instance
    /// </summary>
    static public T Instance
    {
        get
        {
            // There is no locking; two threads reaching this at once can each build an instance. A
            // public constructor also lets callers create extra instances.
            if (_instance == null)
                _instance = new T();
            return _instance;
        }
    }
}
