/*
 * Once at Start, replaces the label's text with its localized form.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
public class SetLocalizeOnStart : MonoBehaviour {

    void Start()
    {
        var myUILabel = GetComponent<UILabel>();
        myUILabel.text = LocalizeUtil.LocalizeText(myUILabel.text);
    }
}
