using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Loads the same locale table as LanguageManager, but reloads and reparses it on every call.
/// </summary>
public class LocalizeDataPaser
{

    public static Dictionary<string, LanguageBean> GetLanguageData()
    {
        TextAsset locales = Resources.Load("Data/Localize/Locale") as TextAsset;
        LanguagePod pod = LanguagePod.CreateFromJSON(locales.text);
        return pod.languages.ToDictionary(x => x.name, x => x);
    }

}
