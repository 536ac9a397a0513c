/*
 * Logs a fixed error message to the Unity console when Log is called.
 */
using UnityEngine;

public class DebugError : MonoBehaviour
{
    public void Log()
    {
        Debug.LogError("ERROR");
    }
}
