// Stand-in for the Dialogue System's database assets (Asset, Field, Actor, Item, Location,
// Variable, Conversation, DialogueEntry, Link): every asset an id and a list of title/value fields.
using System;
using System.Collections.Generic;

namespace PixelCrushers.DialogueSystem
{
    public enum FieldType
    {
        Text,
        Number,
        Boolean,
        Files,
        Localization,
        Actor,
        Item,
        Location
    }

    [Serializable]
    public class Field
    {
        public string title;
        public string value;
        public FieldType type;

        public static Field Lookup(List<Field> fields, string title) => fields?.Find(f => f.title == title);

        public static string LookupValue(List<Field> fields, string title) => Lookup(fields, title)?.value;
    }

    [Serializable]
    public class Asset
    {
        public int id;
        public List<Field> fields = new List<Field>();

        public string Name => LookupValue("Name");

        public string LookupValue(string title) => Field.LookupValue(fields, title);

        public int LookupInt(string title) => int.TryParse(LookupValue(title), out int i) ? i : 0;

        public bool LookupBool(string title) => string.Equals(LookupValue(title), "true", StringComparison.OrdinalIgnoreCase);
    }

    [Serializable]
    public class Actor : Asset
    {
        public bool IsPlayer => LookupBool("IsPlayer");
    }

    /// <summary>An item, or a quest when its "Is Item" field is false.</summary>
    [Serializable]
    public class Item : Asset
    {
        public bool IsItem => LookupBool("Is Item");
    }

    [Serializable]
    public class Location : Asset
    {
    }

    [Serializable]
    public class Variable : Asset
    {
        public string InitialValue => LookupValue("Initial Value");
    }

    [Serializable]
    public class Conversation : Asset
    {
        public List<DialogueEntry> dialogueEntries = new List<DialogueEntry>();

        public string Title => LookupValue("Title");

        public int ActorID => LookupInt("Actor");

        public int ConversantID => LookupInt("Conversant");

        public DialogueEntry GetDialogueEntry(int entryID) => dialogueEntries.Find(e => e.id == entryID);

        /// <summary>The entry a run starts from: the one marked root, else the first.</summary>
        public DialogueEntry GetFirstDialogueEntry()
        {
            DialogueEntry root = dialogueEntries.Find(e => e.isRoot);
            return root ?? (dialogueEntries.Count > 0 ? dialogueEntries[0] : null);
        }
    }

    [Serializable]
    public class DialogueEntry
    {
        public int id;
        public List<Field> fields = new List<Field>();
        public bool isRoot;
        public bool isGroup;
        public List<Link> outgoingLinks = new List<Link>();
        public string conditionsString = string.Empty;
        public string userScript = string.Empty;

        public int ActorID => int.TryParse(Field.LookupValue(fields, "Actor"), out int i) ? i : 0;

        public string DialogueText => Field.LookupValue(fields, "Dialogue Text") ?? string.Empty;

        public string MenuText => Field.LookupValue(fields, "Menu Text") ?? string.Empty;

        public string Sequence => Field.LookupValue(fields, "Sequence") ?? string.Empty;

        /// <summary>The line in a language: the field titled with the language code, else the default text.</summary>
        public string GetDialogueText(string language)
        {
            string text = string.IsNullOrEmpty(language) ? null : Field.LookupValue(fields, language);
            return string.IsNullOrEmpty(text) ? DialogueText : text;
        }

        /// <summary>The response text in a language: "Menu Text xx", else the menu text, else the line.</summary>
        public string GetMenuText(string language)
        {
            string text = string.IsNullOrEmpty(language) ? null : Field.LookupValue(fields, "Menu Text " + language);
            if (string.IsNullOrEmpty(text))
            {
                text = MenuText;
            }
            return string.IsNullOrEmpty(text) ? GetDialogueText(language) : text;
        }
    }

    [Serializable]
    public class Link
    {
        public int destinationConversationID;
        public int destinationDialogueID;
    }
}
