/*
 * A trigger box on the camera fades any CameraCullingTarget it overlaps and restores each one on
 * exit, keeping a list of those currently faded.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraCulling : MonoBehaviour
{
    List<CameraCullingTarget> targetList = new List<CameraCullingTarget>();
    BoxCollider myCollider;

    void Start()
    {
        myCollider = GetComponent<BoxCollider>();
    }

    void OnTriggerEnter(Collider col)
    {
        CameraCullingTarget target = col.GetComponent<CameraCullingTarget>();
        if (target)
        {
            target.Detected();
            targetList.Add(target);
        }
    }

    void OnTriggerExit(Collider col)
    {
        CameraCullingTarget target = col.GetComponent<CameraCullingTarget>();
        if (target)
        {
            target.UnDetected();
            targetList.Remove(target);
        }
    }

    public void SetColliderActive(bool isActive)
    {
        // Restores and forgets every tracked target, whether the collider is turned on or off.
        // Targets still inside are faded again only on a new trigger enter.
        myCollider.enabled = isActive;

        targetList.ForEach(x => x.UnDetected());
        targetList.Clear();
    }
}
