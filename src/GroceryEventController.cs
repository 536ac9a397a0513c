/*
 * Moves the item from the last clicked shelf with the pointer and, on release, snaps it back to
 * its local origin. If the release lands on an object tagged as the drop area, the item's type
 * goes to the NPC at the front of the queue. Without a prior shelf click, drag and drop do
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GroceryEventController : MonoBehaviour
{
    public GroceryItemType currentItemType;
    public GroceryItemComponent currentItem;

    public void OnClickShelf(GroceryShelfComponent shelf)
    {
        currentItemType = shelf.itemType;
        currentItem = shelf.item;
    }

    public void OnDragItem(PointerEventData pData)
    {
        if (currentItem == null)
        {
            return;
        }

        currentItem.transform.position = pData.pointerCurrentRaycast.worldPosition;
    }

    public void OnDropItem(PointerEventData pData)
    {
        RaycastResult result = pData.pointerCurrentRaycast;

        if (result.gameObject == null || currentItem == null)
        {
            return;
        }

        currentItem.transform.localPosition = Vector3.zero;
        // currentItemType stays set, so the drop below still reports the type picked at the shelf
        // click.
        currentItem = null;

        if (pData.pointerCurrentRaycast.gameObject.CompareTag("MiniGameGroceryDropArea"))
        {
            GroceryNpcController npcController = MonoInstance<GrocerySceneController>.Instance.npcQueueCtrl.currentNpc;
            if (npcController)
            {
                npcController.DropItem(currentItemType);
            }
        }
    }
}
