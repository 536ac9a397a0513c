/*
 * Pools models. Add takes a random model and removes it from the pool so it is not handed out
 * twice, then shows it and parents it at the target's origin. Clear puts the model back in the
 * pool, hidden, under this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameModelController : MonoBehaviour
{
    [SerializeField] private List<GameObject> modelList = null;

    public GameObject GetModel()
    {
        var go = modelList.GetRandomItem();
        modelList.Remove(go);
        return go;
    }

    public GameObject Add(GameObject parent)
    {
        var go = this.GetModel();
        go.SetActive(true);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    public void Clear(GameObject go)
    {
        modelList.Add(go);
        go.transform.parent = this.transform;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(false);
    }
}
