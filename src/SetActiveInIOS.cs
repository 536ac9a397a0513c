/*
 * Start is empty, so the component adds no behaviour.
 */
using UnityEngine;

public class SetActiveInIOS : MonoBehaviour
{
    void Start ()
    {
    }
}
