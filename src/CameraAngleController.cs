/*
 * Holds three camera anchor transforms; CameraSequenceController uses closeUp for its close-up
 * shot.
 */
using UnityEngine;

public class CameraAngleController : MonoBehaviour
{
    public Transform full;
    public Transform closeUp;
    public Transform down;
}
