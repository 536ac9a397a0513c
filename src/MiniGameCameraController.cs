/*
 * On Awake, sets the main camera's field of view to a serialized value when the screen is about as
 * narrow as 4:3.
 */
using UnityEngine;

public class MiniGameCameraController : MonoBehaviour
{
    [SerializeField]
    float fieldOfViewToChangeWith4By3;

    void Awake()
    {
        var camera = Camera.main;
        var aspect = camera.aspect;
        // Aspect is width over height, so 4:3 gives about 1.33 and passes, while 16:9 gives about
        // 1.78 and keeps the scene's value.
        if (aspect <= 1.4f)
        {
            camera.fieldOfView = fieldOfViewToChangeWith4By3;
        }
    }
}
