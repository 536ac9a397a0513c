using UnityEngine;

/// <summary>
/// Something in the world the player walks up to and uses: a click sends the player to within
/// distance, and Execute runs on arrival. A use ends with OnFinished.
/// </summary>
public abstract class InteractableObject : MonoBehaviour
{
    /// <summary>
    /// How close the player must come before Execute runs; set before the base OnClick uses it.
    /// </summary>
    public float distance;

    /// <summary>
    /// Sent by NGUI's camera to the clicked object; the player walks over first.
    /// </summary>
    public virtual void OnClick()
    {
        Main.CharacterManager.PlayerMovement.OnInteractableClickAndStop(this);
    }

    /// <summary>
    /// The shared start of a use: the player takes no input until the use hands it back.
    /// </summary>
    public virtual void Execute()
    {
        Main.CharacterManager.PlayerMovement.handleInput = false;
    }

    /// <summary>
    /// The end of a use; subclasses undo there what their Execute changed.
    /// </summary>
    public virtual void OnFinished()
    {
    }

    /// <summary>
    /// The Dialogue System sends this to a conversation's participants when it ends; a conversation
    /// with this object is its use, so the use is finished then.
    /// </summary>
    private void OnConversationEnd(Transform actor)
    {
        OnFinished();
    }
}
