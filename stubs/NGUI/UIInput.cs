// Stand-in for NGUI's UIInput: a text field; a value set here is typed through onValidate and
// shown on the label.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    /// <summary>Returns the character to add, or '\0' to refuse it.</summary>
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    public UILabel label;
    public OnValidate onValidate;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private string mValue = "";

    /// <summary>Whether the field has the keyboard focus.</summary>
    public bool isSelected { get; set; }

    public string value
    {
        get { return mValue; }
        set
        {
            string text = value ?? "";
            if (onValidate != null)
            {
                StringBuilder kept = new StringBuilder();
                foreach (char c in text)
                {
                    char added = onValidate(kept.ToString(), kept.Length, c);
                    if (added != '\0')
                    {
                        kept.Append(added);
                    }
                }
                text = kept.ToString();
            }
            if (text == mValue)
            {
                return;
            }
            mValue = text;
            if (label != null)
            {
                label.text = text;
            }
            EventDelegate.Execute(onChange);
        }
    }
}
