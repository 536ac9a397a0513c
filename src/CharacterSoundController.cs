using UnityEngine;

public class CharacterSoundController : MonoBehaviour {
    public AudioClip audioClipWalk;

    /// <summary>
    /// Thực hiện phát âm thanh đi bộ
    /// </summary>
    public void PlaySoundWalk() {
        // Plays audioClipWalk through the shared Main.JallalixSoundManager.
        Main.JallalixSoundManager.PlaySound(audioClipWalk);
    }
}
