/*
 * At Start, switches on exactly one of two serialized camera objects: the 4:3 one when the main
 * camera's aspect is at or below 1.4, otherwise the 16:9 one.
 */
using UnityEngine;

public class MiniGameCameraSelector : MonoBehaviour
{
    [SerializeField]
    GameObject camera16by9;
    [SerializeField]
    GameObject camera4by3;

    void Start()
    {
        var camera = Camera.main;
        var aspect = camera.aspect;
        var isUse4by3Camera = aspect <= 1.4f;
        camera4by3.SetActive(isUse4by3Camera);
        camera16by9.SetActive(!isUse4by3Camera);
    }
}
