/*
 * Opens the costume screen through its PlayerCostumeBehavior when the player clicks the vanity,
 * using an interaction distance of 3. It does nothing while a UI root is selected or player input
 * is off.
 */
using UnityEngine;

public class VanityNpcController : InteractableObject
{
    private const float PLAYER_DISTANCE = 3;

    public PlayerCostumeBehavior behaviour;

    public override void OnClick()
    {
        distance = PLAYER_DISTANCE;
        base.OnClick();
    }

    public override void Execute()
    {
        if (CameraUtil.Instance.IsSelectUIRoot())
        {
            return;
        }

        if (!Main.CharacterManager.PlayerMovement.handleInput)
        {
            return;
        }

        behaviour.Execute();
    }
}
