/*
 * Holds per-button positions: toPos while the tablet menu is open, fromPos while it is closed.
 */
using UnityEngine;

public class TabletComponet : MonoBehaviour
{
    public Vector3 fromPos;
    public Vector3 toPos;
}
