/*
 * Wrapper for the language list, since JsonUtility needs a top-level object, not an array.
 */
using System; 
using System.Collections.Generic; 
using UnityEngine;
   
[Serializable] 
public class LanguagePod
{
    public List<LanguageBean> languages;

    public static LanguagePod CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<LanguagePod>(jsonString);
    }
}
