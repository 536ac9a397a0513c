/*
 * Each time the object is enabled, it is turned off again after timeToDisable seconds.
 */
using UnityEngine;

public class DelayDisableGameObject : MonoBehaviour {

    public float timeToDisable;

    void OnEnable()
    {
        CoroutineUtil.Instance.Wait(timeToDisable, (ro) => gameObject.SetActive(false));
    }
}
