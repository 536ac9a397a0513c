using UnityEngine;

/// <summary>
/// Quản lí việc thay đổi trạng thái animation
/// </summary>
public class CharacterAnimationController : MonoBehaviour {
    public Animator animator;

    /// <summary>
    /// Thực hiện animation nói chuyện
    /// </summary>
    public void PlayAnimationTalking() {
        // The trigger names must match the Animator Controller's parameters exactly.
        animator.SetTrigger("Greeting");
    }

    /// <summary>
    /// Thực hiện animation đứng yên
    /// </summary>
    public void PlayAnimationIdle() {
        animator.SetTrigger("Idle");
    }
}
