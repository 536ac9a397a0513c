/*
 * Handles dragging garbage to bins. Pressing on garbage starts a drag that follows the pointer's
 * raycast hit. Releasing either snaps the garbage into the bin under the pointer, scoring and
 * playing a sound when the type matches, or returns it to the trough. The dragged garbage is kept
 * in a field between pointer events and cleared on release.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MiniGameGargabeFactoryEventController : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    private GameObject dragColliderGameObjet;

    [SerializeField]
    private List<BinController> binControllerList;

    private GarbageController garbageController;

    [SerializeField] 
    private AudioClip audioCorrect;
    
    [SerializeField] 
    private AudioClip audioWrong;
    
    public void OnPointerDown(PointerEventData eventData)
    {
        // Uses the press raycast, so only a press that lands on garbage starts a drag.
        var garbageController = eventData.pointerPressRaycast.gameObject.GetComponent<GarbageController>();

        if (garbageController)
        {
            this.garbageController = garbageController;
            SetDragState(true);
            FollowMouse(eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (garbageController)
        {
            FollowMouse(eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (garbageController)
        {
            SetDragState(false);
            // The drop bin is read from the current raycast. Bin colliders are enabled only during
            // a drag, so this raycast can hit bins only while garbage is being dragged.
            var binController = eventData.pointerCurrentRaycast.gameObject.GetComponent<BinController>();

            if (binController)
            {
                garbageController.SnapTriggerBin(binController.SnapTransform.position);
                if (binController.CheckIsMatchGarbageTypeAndPlayParticle(garbageController))
                {
                    MonoInstance<MiniGameGarbageFactorySceneController>.Instance.CorrectScore++;
                    
                    Main.JallalixSoundManager.PlaySound(audioCorrect);
                }
                else
                {
                    Main.JallalixSoundManager.PlaySound(audioWrong);
                }
            }
            else
            {
                garbageController.ResetPositionToTrough();
            }
            garbageController = null;
        }
    }

    /// <summary>
    /// Toggles the drag collider, the garbage's own drag state and every bin collider together.
    /// </summary>
    private void SetDragState(bool isDrag)
    {
        dragColliderGameObjet.SetActive(isDrag);
        garbageController.SetDragState(isDrag);
        binControllerList.ForEach(binController => binController.SetEnabledCollider(isDrag));
    }

    private void FollowMouse(PointerEventData eventData)
    {
        garbageController.transform.position = eventData.pointerCurrentRaycast.worldPosition;
    }
}
