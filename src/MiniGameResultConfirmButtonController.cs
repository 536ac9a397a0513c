/*
 * When clicked, asks the linked warp portal NPC to load its scene.
 */
using UnityEngine;

public class MiniGameResultConfirmButtonController : MonoBehaviour
{
    [SerializeField]
    WarpPortalNpcController warpPortalNpcController;

    void OnClick()
    {
        warpPortalNpcController.LoadScene();
    }
}
