using UnityEngine;

/// <summary>
/// Camera lookups for the current scene.
/// </summary>
public class CameraUtil : MonoInstance<CameraUtil>
{
    /// <summary>
    /// The UI root kept across scenes; set once while Main wires the managers.
    /// </summary>
    public static UIRoot PermanentRoot { get; set; }

    /// <summary>
    /// The enabled camera tagged "MainCamera" in the loaded scenes.
    /// </summary>
    public Camera MainCamera
    {
        get { return Camera.main; }
    }

    /// <summary>
    /// True when the current press or touch is over NGUI UI, so a click that hit UI is not taken
    /// as a click in the world.
    /// </summary>
    public bool IsSelectUIRoot()
    {
        return UICamera.isOverUI;
    }
}
