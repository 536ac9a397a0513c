/*
 * Forwards ground click and drag event data to the player's movement component, and skips the call
 * while there is none.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;

public class NavMeshController : MonoBehaviour
{
    public void OnClickDelegate(BaseEventData data)
    {
        // Unity's object truth test also treats a destroyed component as absent.
        if(Main.CharacterManager.PlayerMovement)
        {
            Main.CharacterManager.PlayerMovement.OnGroundClick(data);
        }
    }

    public void OnDragDelegate(BaseEventData data)
    {
        if(Main.CharacterManager.PlayerMovement)
        {
            Main.CharacterManager.PlayerMovement.OnGroundDrag(data);
        }
    }
}
