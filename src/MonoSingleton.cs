using UnityEngine;

/// <summary>
/// One instance for the whole run: an existing one is adopted, otherwise one is made on first use.
/// It is kept across scene loads, and a second one is removed when it wakes.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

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
    /// The root of this object is kept across scene loads, so a singleton under the Main object
    /// keeps Main itself.
    /// </summary>
    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = this as T;
            DontDestroyOnLoad(transform.root.gameObject);
        }
        else if (instance != this)
        {
            Destroy(this);
        }
    }
}
