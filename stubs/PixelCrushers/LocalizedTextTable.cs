// Stand-in for the Dialogue System's LocalizedTextTable: text keys with one value per language,
// read by DialogueManager.GetLocalizedText.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class LocalizedTextTable : ScriptableObject
    {
        [Serializable]
        public class TextField
        {
            public string name;
            public List<string> values = new List<string>();
        }

        /// <summary>Language codes, one per value column; the first is the default.</summary>
        public List<string> languages = new List<string>();
        public List<TextField> fields = new List<TextField>();

        /// <summary>The key's text in the language (the default column when the language is unknown), or null.</summary>
        public string GetText(string key, string language)
        {
            TextField field = fields.Find(f => f.name == key);
            if (field == null)
            {
                return null;
            }
            int index = Math.Max(0, languages.IndexOf(language ?? string.Empty));
            return index < field.values.Count ? field.values[index] : null;
        }
    }
}
