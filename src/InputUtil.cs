using UnityEngine;

/// <summary>
/// The pointer for gestures: the mouse, which Unity also drives from the first touch.
/// </summary>
public static class InputUtil
{
    public static bool GetMouseButtonDown(int button)
    {
        return Input.GetMouseButtonDown(button);
    }

    public static bool GetMouseButton(int button)
    {
        return Input.GetMouseButton(button);
    }

    public static bool GetMouseButtonUp(int button)
    {
        return Input.GetMouseButtonUp(button);
    }

    /// <summary>
    /// In screen pixels, from the bottom-left corner.
    /// </summary>
    public static Vector3 MousePosition()
    {
        return Input.mousePosition;
    }
}
