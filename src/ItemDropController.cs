/*
 * Clickable pickup. A click hands this object to the player's movement through
 * OnInteractableClickAndStop. Execute fires the OnUse of the nearest LuaTrigger on this object or
 * a parent, then hides or keeps the object depending on isDisactiveOnClick.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

public class ItemDropController : InteractableObject, IPointerClickHandler
{
    [SerializeField]
    [FormerlySerializedAs("setActiveObjectOnClick")]
    protected bool isDisactiveOnClick;

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick();
    }

    public override void OnClick()
    {
        Main.PlayerManager.PlayerMovement.OnInteractableClickAndStop(this);
    }

    public override void Execute()
    {
        LuaTrigger luaTrigger = GetComponentInParent<LuaTrigger>();

        // Without a LuaTrigger above it, Execute does nothing at all: OnFinished is not called and
        // the object's active state is unchanged.
        if (luaTrigger == null)
        {
            return;
        }

        luaTrigger.OnUse();
        OnFinished();
        // When isDisactiveOnClick is true the object is hidden; when false it is set active.
        gameObject.SetActive(!isDisactiveOnClick);
    }

    public override void OnFinished()
    {
    }

}
