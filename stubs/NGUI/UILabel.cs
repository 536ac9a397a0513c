// Stand-in for NGUI's UILabel: keeps its text and effect; no glyphs are laid out.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    [SerializeField] private string mText = "";
    [SerializeField] private Effect mEffectStyle = Effect.None;

    /// <summary>Setting a different text raises onChange.</summary>
    public string text
    {
        get { return mText; }
        set
        {
            if (mText == value)
            {
                return;
            }
            mText = value;
            RaiseChange();
        }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; }
    }

    /// <summary>
    /// Without glyph positions the point cannot be hit-tested: gives the first [url=...] link of
    /// the text, or null when the text has none.
    /// </summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        if (string.IsNullOrEmpty(mText))
        {
            return null;
        }
        Match match = Regex.Match(mText, @"\[url=([^\]]*)\]");
        return match.Success ? match.Groups[1].Value : null;
    }
}
