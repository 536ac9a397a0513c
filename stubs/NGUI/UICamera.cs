// Stand-in for NGUI's UICamera: the event state the game reads, set by whoever drives the engine
// (who also sends OnClick to the touched object, as NGUI's camera does).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    private static readonly List<UICamera> list = new List<UICamera>();
    private static Camera mMainCamera;

    /// <summary>World position of the last touch or click.</summary>
    public static Vector3 lastWorldPosition;

    /// <summary>Whether the pointer is over a UI object.</summary>
    public static bool isOverUI { get; set; }

    /// <summary>The camera set here, else the camera of the first enabled UICamera.</summary>
    public static Camera mainCamera
    {
        get
        {
            if (mMainCamera != null)
            {
                return mMainCamera;
            }
            foreach (UICamera cam in list)
            {
                if (cam != null)
                {
                    return cam.GetComponent<Camera>();
                }
            }
            return null;
        }
        set { mMainCamera = value; }
    }

    private void OnEnable()
    {
        list.Add(this);
    }

    private void OnDisable()
    {
        list.Remove(this);
    }
}
