/*
 * Turns pointer input on food trays into food-game events. Pressing a tray takes a food from the
 * scene's pool, sets it to the tray's food type and hands it to the event controller; drag and
 * release are forwarded unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MiniGameFoodTrayEventController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public GameObject dragCollider;

    private MiniGameFoodEventController eventController;

    public void Start()
    {
        // Cached in Start, so the scene controller singleton must already exist by then.
        eventController = MonoInstance<MiniGameFoodSceneController>.Instance.EventController;
    }
    public void OnPointerDown (PointerEventData eventData  )
    {
        var gameObject = eventData.pointerCurrentRaycast.gameObject;
        var miniGameFoodTray = gameObject.GetComponent<MiniGameFoodTrayComponent>();
        if (miniGameFoodTray)
        {
            var food = MonoInstance<MiniGameFoodSceneController>.Instance.getFoodPool();
            food.FoodType = miniGameFoodTray.foodType;
            eventController.OnClickTray(food);
        }
    }

    public void OnPointerUp (PointerEventData eventData)
    {
        eventController.OnDropItem(eventData);
    }

    public void OnDrag (PointerEventData eventData)
    {
        eventController.OnDragItem(eventData);
    }
}
