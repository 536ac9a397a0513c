/*
 * One language's font, size percentage and spacing, read from JSON with JsonUtility.
 */
using System;
using UnityEngine;

[Serializable]
public class LanguageBean
{
    public string name;
    public string fontName;
    /// <summary>
    /// A percentage that FontManager uses to scale font sizes.
    /// </summary>
    public int sizeMultiple;
    public Vector2 spacing;

    public static LanguageBean CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<LanguageBean>(jsonString);
    }
}
