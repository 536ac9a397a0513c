/*
 * From Start on, replaces the label's text with its localized form whenever the label reports a
 * change.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
public class SetLocalizeOnChange : MonoBehaviour
{
    void Start ()
    {
        var label = GetComponent<UILabel>();

        label.onChange += (() =>
        {
            label.text = LocalizeUtil.LocalizeText(label.text);
        });
    }
}
