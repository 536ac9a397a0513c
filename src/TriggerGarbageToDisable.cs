/*
 * Deactivates any garbage that enters this trigger, which makes it available to the next pool
 * shuffle.
 */
using UnityEngine;

public class TriggerGarbageToDisable : MonoBehaviour
{
    protected virtual void OnTriggerEnter(Collider other)
    {
        var garbageController = other.GetComponent<GarbageController>();

        if (garbageController)
        {
            garbageController.SetActive(false);
        }
    }
}
