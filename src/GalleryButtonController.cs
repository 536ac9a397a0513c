/*
 * Shifts the panel's current index by indexChange; the panel clamps the result, so -1 at index 0
 * stays 0.
 */
using UnityEngine;

public class GalleryButtonController : MonoBehaviour
{
    [SerializeField]
    private GalleryPanelController galleryPanelController;
    [SerializeField]
    [Range(-1, 1)]
    private int indexChange;

    void OnClick()
    {
        galleryPanelController.CurrentIndex += indexChange;
    }
}
