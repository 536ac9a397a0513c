/*
 * Shows a watering can that follows the pointer while it is pressed. Pointer down shows the can,
 * hides the collider and sets isWater so repeat presses are ignored. Release restores the
 * collider, fires the Out animation trigger and, 0.15 seconds later, hides the can and clears
 * isWater. Any pending wait is stopped first, so only the timer from the latest release runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WateringCanAnimationController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public GameObject wateringCan;
    public GameObject colliderObject;
    public Animator animator;
    
    private Routine routine;
    private bool isWater;

    #region Unity core method
    public void OnEnable()
    {
        colliderObject.SetActive(true);
    }

    public void OnDisable()
    {
        DisableCollider();
    }
    #endregion

    #region Normal method
    public void DisableCollider()
    {
        colliderObject.SetActive(false);
    }

    public void Stop()
    {
        animator.SetTrigger("Out");
    }
    #endregion

    #region Handle event
    public void OnPointerDown(PointerEventData data)
    {
        if (isWater)
        {
            return;
        }

        wateringCan.SetActive(true);
        colliderObject.SetActive(false);
        FollowMouse(data);
        isWater = true;
    }

    public void OnDrag(PointerEventData data)
    {
        // This runs even when isWater is false, so the can follows any drag.
        FollowMouse(data);
    }

    public void OnPointerUp(PointerEventData data)
    {
        if (!isWater)
        {
            return;
        }

        if (routine != null)
        {
            routine.Stop();
        }

        colliderObject.SetActive(true);
        Stop();
        routine = MonoInstance<CoroutineUtil>.Instance.Wait(0.15f, delegate
        {
            wateringCan.SetActive(false);
            isWater = false;
        });
    }

    public void FollowMouse(PointerEventData data)
    {
        wateringCan.transform.position = data.pointerCurrentRaycast.worldPosition;
    }
    #endregion
}
