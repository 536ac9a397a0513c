/*
 * Keeps the camera at the offset from the player that it had at Awake. It moves the camera in
 * LateUpdate while isFollow is set and never changes its rotation.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject player;
    public Transform cameraRef;
    public Vector3 cameraRotation;
    public bool isFollow = true;
    public CameraCulling cameraCulling;

    Vector3 offset;

    void Awake()
    {
        transform.parent = player.transform.parent;
        offset = transform.position - player.transform.position;
    }

    void LateUpdate()
    {
        if (isFollow)
        {
            transform.position = player.transform.position + offset;
        }
    }
}
