/*
 * Holds position and Euler rotation offsets the toilet tool applies over this surface.
 */
using UnityEngine;

public class MiniGameGarbageFactoryWallLocator : MonoBehaviour
{
    public Vector3 offSetPosition;
    public Vector3 offSetRotation;
}
