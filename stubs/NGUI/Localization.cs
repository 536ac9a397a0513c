// Stand-in for NGUI's Localization, also answering the Dialogue System's spellings that bind to it:
// the current language as a code ("th", "en"; Language) and as the name the locale data uses
// ("Thai", "English"; language).
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    private static readonly Dictionary<string, string> codeOfSystemLanguage = new Dictionary<string, string>
    {
        { "English", "en" }, { "Thai", "th" }, { "Indonesian", "id" }, { "Korean", "ko" },
        { "Japanese", "ja" }, { "Vietnamese", "vi" }, { "Chinese", "zh" }, { "ChineseSimplified", "zh" },
    };

    private static readonly Dictionary<string, string> nameOfCode = new Dictionary<string, string>
    {
        { "en", "English" }, { "th", "Thai" }, { "id", "Bahasa" }, { "ko", "Korean" },
        { "ja", "Japanese" }, { "vi", "Vietnamese" }, { "zh", "Chinese" },
    };

    /// <summary>The current language code; the Dialogue System sets it when its language is set.</summary>
    public static string Language { get; set; } = "";

    /// <summary>
    /// The current language's name in the locale data (English while no language is set);
    /// setting a name sets the code.
    /// </summary>
    public static string language
    {
        get
        {
            string name;
            return nameOfCode.TryGetValue(Language ?? "", out name) ? name : "English";
        }
        set
        {
            foreach (KeyValuePair<string, string> pair in nameOfCode)
            {
                if (pair.Value == value)
                {
                    Language = pair.Key;
                    return;
                }
            }
            Language = value;
        }
    }

    /// <summary>The code of a system language ("th" for Thai); "en" for languages the game has no data for.</summary>
    public static string GetLanguage(SystemLanguage systemLanguage)
    {
        string code;
        return codeOfSystemLanguage.TryGetValue(systemLanguage.ToString(), out code) ? code : "en";
    }
}
