/*
 * Forwards pointer events to the scene's event controller. Pointer down on an object with a shelf
 * component selects that shelf, and dragging moves the item and shows the drag collider. Release
 * drops the item and then hides the collider again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GroceryShelfEventController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public GameObject dragCollider;

    private GroceryEventController controller;

    public void Start()
    {
        controller = MonoInstance<GrocerySceneController>.Instance.eventCtrl;
        // The drag collider stays hidden until the first drag.
        dragCollider.SetActive(false);
    }

    #region Handle event

    public void OnPointerDown(PointerEventData eventData)
    {
        GameObject gameObject = eventData.pointerCurrentRaycast.gameObject;
        GroceryShelfComponent shelf = gameObject.GetComponent<GroceryShelfComponent>();

        if (shelf.IsNotNull())
        {
            controller.OnClickShelf(shelf);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        controller.OnDropItem(eventData);
        dragCollider.SetActive(false);
    }

    public void OnDrag(PointerEventData eventData)
    {
        controller.OnDragItem(eventData);
        dragCollider.SetActive(true);
    }

    #endregion
}
