/*
 * Holds the sound clips, volume and scale settings that buttons use, serialized but hidden from
 * the default inspector, and maps each button type to its clip. ExecuteInEditMode lets it run
 * outside play mode as well.
 */
using UnityEngine;

[UnityEngine.ExecuteInEditMode]
public class ButtonManager : MonoBehaviour
{

    [SerializeField] [HideInInspector] public AudioClip positiveSound;
    [SerializeField] [HideInInspector] public AudioClip negativeSound;
    [SerializeField] [HideInInspector] public AudioClip dismissSound;
    [SerializeField] [HideInInspector] public AudioClip defaultSound;
    [SerializeField] [HideInInspector] public float volumeSound;
    [SerializeField] [HideInInspector] public Vector3 hoverScale;
    [SerializeField] [HideInInspector] public Vector3 pressScale;
    [SerializeField] [HideInInspector] public float scaleDuration;

    /// <summary>
    /// Matches the four known button types to their clips; any other ButtonType value falls through
    /// the switch.
    /// </summary>
    public AudioClip GetSound(ButtonType type)
    {
        switch (type)
        {
            case ButtonType.Positive:
                return positiveSound;
            case ButtonType.Negative:
                return negativeSound;
            case ButtonType.Dismiss:
                return dismissSound;
            case ButtonType.Default:
                return defaultSound;
        }
        // Callers must handle null, which also comes back when the matched clip field was never
        // assigned.
        return null;
    }

    public float GetVolumeSound()
    {
        return volumeSound;
    }

}
