// Stand-in for PixelCrushers.DialogueSystem.DialogueDatabase: the assets read from JSON (plain
// serializable fields, one to one with the file).
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class DialogueDatabase : ScriptableObject
    {
        public List<Actor> actors = new List<Actor>();
        public List<Item> items = new List<Item>();
        public List<Location> locations = new List<Location>();
        public List<Variable> variables = new List<Variable>();
        public List<Conversation> conversations = new List<Conversation>();

        public static bool ContainsTitle(List<Conversation> conversations, string title)
        {
            return conversations.Exists(c => c.Title == title);
        }

        public Conversation GetConversation(string title) => conversations.Find(c => c.Title == title);

        public Actor GetActor(int id) => actors.Find(a => a.id == id);
    }
}
