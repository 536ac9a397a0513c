/*
 * Fires animator triggers for the fitness character; PlayAnimation uses the enum value's name as
 * the trigger, so trigger names must match TrainerType members such as Left and Right.
 */
using UnityEngine;

public class FitnessCharactorView : MonoBehaviour
{
    public Animator animator;
    public void PlayAnimation(TrainerType trainerType)
    {
        string type = trainerType.ToString();
        animator.SetTrigger(type);
    }
    public void PlayAnimationWarmUp()
    {
        animator.SetTrigger("WarmUp");
    }

    public void PlayAnimationIdle()
    {
        animator.SetTrigger("Idle");
    }
}
