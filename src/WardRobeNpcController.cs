/*
 * Follows the same flow as the vanity. A click sets an interaction distance of 3, and Execute
 * opens the costume screen through the behavior unless a UI root is selected or player input is
 * off. The behavior's costumeType decides which screen appears.
 */
using UnityEngine;

public class WardRobeNpcController : InteractableObject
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
        if (CameraUtil.Instance.IsSelectUIRoot() || !Main.CharacterManager.PlayerMovement.handleInput)
        {
            return;
        }

        behaviour.Execute();
    }
}
