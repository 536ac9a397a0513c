using UnityEngine;

/// <summary>
/// One instance for the whole run: an existing one is adopted, otherwise one is made on first use.
/// It is kept across scene loads, and a second one is removed when it wakes.
/// </summary>
public abstract class MonoSingleton<T> : MonoInstance<T> where T : MonoBehaviour
{
    /// <summary>
    /// The root of this object is kept across scene loads, so a singleton under the Main object
    /// keeps Main itself.
    /// </summary>
    protected override void Awake()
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
