/*
 * Enables or disables a ready-set-go animator and offers methods that play the ready-set and go
 * sounds and raise OnGo.
 */
using System;
using UnityEngine;

public class MiniGameReadySetGo : MonoBehaviour
{
    public event Action OnGo;

    [SerializeField]
    Animator animatorReadySetGo;
    [SerializeField]
    AudioClip audioClipReadySet;
    [SerializeField]
    AudioClip audioClipGo;

    public void PlayReadySetGo()
    {
        animatorReadySetGo.enabled = true;
    }
    public void StopReadySetGo()
    {
        animatorReadySetGo.enabled = false;
    }

    public void Go()
    {
        // OnGo is invoked without a null check, so at least one handler must be subscribed before
        // Go is called.
        OnGo();
    }

    public void PlaySoundReadySet()
    {
        Main.JallalixSoundManager.PlaySound(audioClipReadySet);
    }

    public void PlaySoundGo()
    {
        Main.JallalixSoundManager.PlaySound(audioClipGo);
    }
}
