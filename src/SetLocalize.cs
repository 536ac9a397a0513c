/*
 * Each time the object is enabled, its label text is replaced with the localized text for that
 * text.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
public class SetLocalize : MonoBehaviour
{
    private void OnEnable()
    {
        var myUILabel = GetComponent<UILabel>();
        myUILabel.text = LocalizeUtil.LocalizeText(myUILabel.text);
    }
}
