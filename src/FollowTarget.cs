/*
 * Copies target's world position onto this object each frame while target exists.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    public GameObject target;

    private void Update()
    {
        if(target)
            transform.position = target.transform.position;
    }
}
