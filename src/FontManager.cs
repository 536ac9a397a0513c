/*
 * Picks the font, size scaling and spacing for the current localization language, using
 * per-language data from LanguageManager. Font is loaded lazily: if no font is held yet, it falls
 * back to a fixed font name. In edit mode, size and spacing use fixed constants instead of
 * language data.
 */
using UnityEngine;

public class FontManager : Singleton<FontManager>
{
    private Font font;

    /// <summary>
    /// A percentage: sizes outside play mode are scaled to 70%, so size 20 becomes 14.
    /// </summary>
    private const int EDITOR_FONT_SIZE_MULTIPLE = 70;
    private readonly Vector2 EDITOR_FONT_SPACING = new Vector2(0, 2);

    public Font Font
    {
        get
        {
            // Resources.Load yields null for a missing asset, so a failed load is retried on each
            // later read.
            if (font.IsNull())
            {
                LoadFontFromName("BoonTook-Mon-Ultra");
            }

            return font;
        }
        private set
        {
            font = value;
        }
    }

    public void LoadFont()
    {
        string currentLanguage = Localization.language;
        // Requires Localization.language to be a key in languageDict, since an unknown key gives a
        // null LanguageBean.
        string fontName = LanguageManager.Instance.GetLanguageObject(currentLanguage).fontName;

        LoadFontFromName(fontName);
    }

    public int ConvertSizeForEachLanguage(int oldSize)
    {
        string currentLanguage = Localization.language;
        // This starting value is always replaced by one of the two branches below.
        int newSize = 10;

        if (Application.isPlaying)
        {
            // sizeMultiple is a percentage: oldSize 20 with sizeMultiple 120 gives 24.
            newSize = Mathf.RoundToInt(oldSize * (LanguageManager.Instance.GetLanguageObject(currentLanguage).sizeMultiple / 100f));
        }
        else
        {
            newSize = Mathf.RoundToInt(oldSize * (EDITOR_FONT_SIZE_MULTIPLE / 100f)); // Special case for EditMode
        }

        return newSize;
    }

    public Vector2 GetSpacing()
    {
        string currentLanguage = Localization.language;

        if (Application.isPlaying)
        {
            return LanguageManager.Instance.GetLanguageObject(currentLanguage).spacing;
        }

        return EDITOR_FONT_SPACING;
    }

    private void LoadFontFromName(string name)
    {
        // The path is relative to a Resources folder, so the font must live at
        // Resources/LocaleFont/<name>.
        string path = "LocaleFont/";
        path += name;

        Font = Resources.Load<Font>(path);
    }
}
