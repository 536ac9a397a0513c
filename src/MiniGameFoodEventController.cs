/*
 * Handles picking food from a tray and dropping it on a customer during the Serve state. A tray
 * click remembers the food and its type, dragging moves it to the raycast point, and a drop on a
 * drop area disables that area and asks the scene to check the food against that customer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class MiniGameFoodEventController : MonoBehaviour
{
    public MiniGameFoodType currentFoodType;
    public MiniGameFoodController currentFood;
    public void OnClickTray(MiniGameFoodController food)
    {
        MiniGameFoodSceneController sceneController = MonoInstance<MiniGameFoodSceneController>.Instance;
        // Outside the Serve state clicks are ignored, so nothing can be held during the memory
        // phase.
        if (sceneController.foodState != MiniGameFoodState.Serve)
        {
            return;
        }

        currentFood = food;
        // The type is copied at click time, and that copy is what CheckSendFood compares.
        currentFoodType = food.FoodType;
    }

    public void OnDragItem(PointerEventData pData)
    {
        if (currentFood == null)
        {
            return;
        }

        // The food jumps straight to whatever world point the ray hits, with no depth adjustment.
        currentFood.transform.position = pData.pointerCurrentRaycast.worldPosition;
    }

    public void OnDropItem(PointerEventData pData)
    {
        if (pData.pointerCurrentRaycast.gameObject == null)
        {
            return;
        }

        if (currentFood == null)
        {
            return;
        }

        MiniGameFoodSceneController sceneController = MonoInstance<MiniGameFoodSceneController>.Instance;
        if (sceneController.foodState != MiniGameFoodState.Serve)
        {
            return;
        }

        MiniGameFoodDropAreaController dropAreaController = pData.pointerCurrentRaycast.gameObject.GetComponent<MiniGameFoodDropAreaController>();

        if (dropAreaController != null)
        {
            // With its collider off, the same customer cannot receive a second drop until EndTurn
            // re-enables every area.
            dropAreaController.SetCollider(false);
            MonoInstance<MiniGameFoodSceneController>.Instance.CheckSendFood(dropAreaController.indexCustomer, currentFoodType);
        }

        if (currentFood != null)
        {
            // Whether or not it landed on a drop area, the food snaps back to its tray origin, its
            // mesh is hidden, and the selection clears.
            currentFood.transform.localPosition = Vector3.zero;
            currentFood.OffMesh();
            currentFood = null;
        }
    }

}
