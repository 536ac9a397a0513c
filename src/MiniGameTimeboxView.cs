/*
 * Stores the time box text and writes every new value onto the serialized label.
 */
using UnityEngine;

public class MiniGameTimeboxView : MonoBehaviour
{
    [SerializeField]
    UILabel timeboxLabel;

    string timeboxText;

    public string TimeboxText
    {
        get
        {
            return timeboxText;
        }
        set
        {
            timeboxText = value;
            timeboxLabel.text = TimeboxText;
        }
    }
}
