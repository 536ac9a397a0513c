/*
 * Handles pointer-down on the flower group. Clicks are ignored while the game is over or the
 * customer flower is fading to white; otherwise the code reads the MiniGameFlowerComponent on the
 * object the raycast hit. Once the scene's countSelectFlower is 2 or more, the clear button is
 * scaled. A hit on a flower other than the last collected one is remembered and its color passed
 * to CollectColor, so pressing the same flower twice in a row collects nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MiniGameFlowerGroupEventController : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    private MiniGameFlowerShopSceneController sceneController;
    [SerializeField]
    private MiniGameFlowerCustomerController flowerCustomerController;
    public MiniGameFlowerComponent flowerComponent;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (MonoInstance<MiniGameFlowerShopSceneController>.Instance.isGameOver || flowerCustomerController.isTweenWhite) { return; }

        // A hit on an object without the component gives no flower, and the check below skips it.
        MiniGameFlowerComponent flower = eventData.pointerCurrentRaycast.gameObject.GetComponent<MiniGameFlowerComponent>();
        if (sceneController.countSelectFlower >= 2)
        {
            sceneController.ScaleClearButton();
        }
        // flowerComponent holds the last collected flower, and this comparison is what blocks a
        // repeat of the same flower.
        if (flower && flower != flowerComponent)
        {
            flowerComponent = flower;
            sceneController.CollectColor(flowerComponent.ColorType);
        }
    }
}
