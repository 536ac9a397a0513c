using UnityEngine;

/// <summary>
/// Creates, finds and removes child objects.
/// </summary>
public class GameObjectUtil : MonoSingleton<GameObjectUtil>
{
    /// <summary>
    /// Instantiates prefab under parent with a reset local position, rotation and scale, on the
    /// parent's layer.
    /// </summary>
    public GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject child = Instantiate(prefab, parent.transform);
        child.layer = parent.layer;

        Transform childTransform = child.transform;
        childTransform.localPosition = Vector3.zero;
        childTransform.localRotation = Quaternion.identity;
        childTransform.localScale = Vector3.one;
        return child;
    }

    /// <summary>
    /// Same as AddChild for a prefab's component; returns that component on the new child.
    /// </summary>
    public T AddChild<T>(GameObject parent, T prefab) where T : Component
    {
        return AddChild(parent, prefab.gameObject).GetComponent<T>();
    }

    /// <summary>
    /// Children are detached at once, so new children added in the same frame are the only ones
    /// left; the old ones are destroyed at the end of the frame.
    /// </summary>
    public void DestroyAllChildren(GameObject parent)
    {
        Transform parentTransform = parent.transform;
        for (int index = parentTransform.childCount - 1; index >= 0; index--)
        {
            Transform child = parentTransform.GetChild(index);
            child.SetParent(null);
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Depth-first search of parent's descendants, inactive ones included; null when none has that
    /// name.
    /// </summary>
    public GameObject FindChildGameObject(GameObject parent, string name)
    {
        Transform parentTransform = parent.transform;
        for (int index = 0; index < parentTransform.childCount; index++)
        {
            GameObject child = parentTransform.GetChild(index).gameObject;
            if (child.name == name)
            {
                return child;
            }

            GameObject found = FindChildGameObject(child, name);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }
}
