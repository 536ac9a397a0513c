using UnityEngine;

/// <summary>
/// Holds the base object that carries every manager as a child. It is made once from the "Main"
/// prefab and kept across scene loads.
/// </summary>
public abstract class MainBase
{
    private const string MAIN_PREFAB_PATH = "Main";

    /// <summary>
    /// A destroyed base object counts as missing, so the next BaseInit makes a new one.
    /// </summary>
    protected static GameObject BaseObject { get; private set; }

    /// <summary>
    /// Instantiates the "Main" prefab from Resources unless a live base object already exists.
    /// </summary>
    protected static void BaseInit()
    {
        if (BaseObject != null)
        {
            return;
        }

        GameObject prefab = Resources.Load<GameObject>(MAIN_PREFAB_PATH);
        BaseObject = Object.Instantiate(prefab);
        BaseObject.name = prefab.name;
        Object.DontDestroyOnLoad(BaseObject);
    }

    /// <summary>
    /// A manager already set is kept; otherwise the first T among the base object's children,
    /// inactive ones included.
    /// </summary>
    protected static T GetManagerComponentFromChild<T>(T current) where T : Component
    {
        if (current != null)
        {
            return current;
        }

        return BaseObject.GetComponentInChildren<T>(true);
    }
}
