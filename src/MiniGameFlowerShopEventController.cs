/*
 * Lets the player drag the colored customer flower onto a customer using pointer events. A press
 * selects the flower only once the scene reports the bee has finished setting it. Dragging moves
 * the flower to the raycast point at a fixed depth. On release, the flower's color goes to a
 * FlowerShopCustomerController under the pointer, and the flower then snaps back.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MiniGameFlowerShopEventController : MonoBehaviour, IDragHandler, 
IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    private float dragZPositon;
    [SerializeField]
    private Vector3 offset;
    [SerializeField]
    private MiniGameFlowerShopSceneController sceneController;
    private MiniGameFlowerCustomerController flowerController;
    private FlowerShopCustomerController flowerShopCustomerController;

    public void OnPointerDown(PointerEventData eventData){
        if(MonoInstance<MiniGameFlowerShopSceneController>.Instance.isSetFlowerFinish){
            MiniGameFlowerCustomerController flowerController = 
            eventData.pointerPressRaycast.gameObject
            .GetComponent<MiniGameFlowerCustomerController>();

            // A flower still White cannot be picked up, so there is nothing to drag until a color
            // has been applied.
            if(flowerController && flowerController.GetColorType() != MiniGameFlowerColorType.White){
                this.flowerController = flowerController;
            }
        }
    }

    public void OnDrag(PointerEventData eventData){
        if(flowerController){
            Vector3 worldGroundPosition = eventData.pointerCurrentRaycast.worldPosition;
            // Overriding z keeps the flower at dragZPositon whatever surface the ray hit. The
            // offset is added afterwards.
            worldGroundPosition.z = dragZPositon;

            flowerController.transform.position = worldGroundPosition+offset;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (flowerController)
        {
            RaycastResult raycastResult = eventData.pointerCurrentRaycast;
            // True when the ray did hit an object.
            bool isHit = raycastResult.gameObject;
            if (isHit)
            {
                flowerShopCustomerController = eventData.pointerCurrentRaycast.gameObject.GetComponent<FlowerShopCustomerController>();

                if (flowerShopCustomerController)
                {
                    flowerShopCustomerController.DropItem(flowerController.GetColorType());
                }

            }

            // Reset and clearing run whether or not a customer was hit, so every release ends the
            // drag and the next press must select again.
            flowerController.ResetPosition();
            flowerController = null;

        }
    }
}
