/*
 * Receives pointer clicks and forwards each one to the bacterium hit by the press raycast,
 * ignoring objects without a BacteriaController.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MiniGameBacteriaEventController : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        BacteriaController bc = eventData.pointerPressRaycast.gameObject.GetComponent<BacteriaController>();
        if (bc)
        {
            bc.ClickedBacteria();
        }
    }
}
