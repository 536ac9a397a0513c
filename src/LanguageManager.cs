/*
 * Builds a name-to-LanguageBean table once, when the singleton is constructed, from a JSON text
 * asset in Resources.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LanguageManager : Singleton<LanguageManager> 
{

    public enum LanguageType
    {
        English,
        Thai,
        Bahasa,
        Korean,
        Japanese,
        Vietnamese,
        Chinese
    }

    public Dictionary<string, LanguageBean> languageDict;

    public LanguageManager()
    {
        languageDict = LoadData();
    }

    public LanguageBean GetLanguageObject(LanguageType language)
    {
        // Uses the indexer, so an enum name missing from the data throws KeyNotFoundException.
        return languageDict[language.ToString()];
    }

    public LanguageBean GetLanguageObject(string language)
    {

        if (languageDict.ContainsKey(language))
        {
            return languageDict[language];
        }
     
        // Unlike the enum overload, an unknown name gives null instead of throwing.
        return null;
    }

    Dictionary<string, LanguageBean> LoadData()
    {
        string targetFile = "Data/Localize/Locale";

        TextAsset locales = Resources.Load(targetFile) as TextAsset;

        LanguagePod pod = LanguagePod.CreateFromJSON(locales.text);

        // ToDictionary throws ArgumentException if two entries share a name.
        return pod.languages.ToDictionary(x => x.name, x => x);
    }
}
