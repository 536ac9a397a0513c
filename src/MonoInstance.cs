using UnityEngine;

/// <summary>
/// One instance per scene: registered in Awake, otherwise found or made on first use. It is not
/// kept across scene loads, so each scene gets its own.
/// </summary>
public abstract class MonoInstance<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    /// <summary>
    /// A destroyed instance counts as missing, so a new scene finds or makes a fresh one.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }

            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }

            return instance;
        }
    }

    /// <summary>
    /// The latest object to wake becomes the instance.
    /// </summary>
    protected virtual void Awake()
    {
        instance = this as T;
    }
}
