/*
 * Wires the left and right buttons so that each press first animates the client and then notifies
 * the scene controller with the same direction.
 */
using UnityEngine;

public class MiniGameFitnessEventController : MonoBehaviour
{
    public UIButton leftButton;
    public UIButton rightButton;
    public MiniGameFitnessSceneController sceneController;
    public MiniGameFitnessClientController clientController;

    private void Start()
    {
        EventDelegate.Add(leftButton.onClick, () =>
        {
            OnClickLeftRight(TrainerType.Left);
        });
        EventDelegate.Add(rightButton.onClick, () =>
        {
            OnClickLeftRight(TrainerType.Right);
        });
    }

    public void OnClickLeftRight(TrainerType trainerType)
    {
        clientController.ClientMoveLeftRight(trainerType);
        sceneController.ClickLeftRight(trainerType);
    }

    /// <summary>
    /// Polled every frame, so both buttons are enabled exactly while the scene's state is Player
    /// and disabled in any other state.
    /// </summary>
    public void Update()
    {
        bool isEnabled = MonoInstance<MiniGameFitnessSceneController>.Instance.fitnessState == FitnessState.Player;
        rightButton.isEnabled = leftButton.isEnabled = isEnabled;
    }
}
