using UnityEngine;

public static class LocalizeUtil
{
    /// <summary>
    /// Localize text by pixelcrushers and replace message in text to your class gender self
    /// </summary>
    public static string LocalizeText(string text)
    {
        var value = string.IsNullOrEmpty(text)
                    ? string.Empty
                    : string.Format(
                        PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText(text),
                        PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText(CharacterManager.GenderSuffixShort),
                        PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText(CharacterManager.GenderSuffixLong),
                        PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText(CharacterManager.GenderSelfSuffix));

        return value;
    }
}
