/*
 * Plays the client character's left or right animation for a button press, but only while the
 * fitness game is in its Player state.
 */
using UnityEngine;

public class MiniGameFitnessClientController : MonoBehaviour 
{
    public FitnessCharactorView view;

    public void ClientMoveLeftRight(TrainerType trainerType)
    {
        if (MonoInstance<MiniGameFitnessSceneController>.Instance.fitnessState == FitnessState.Player)
        {
            view.PlayAnimation(trainerType);
        }
    }
}
