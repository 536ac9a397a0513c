// Stand-in for PixelCrushers.DialogueSystem.PersistentDataManager: the save data is the Lua state
// (Variable, Actor, Item/Quest and Location tables) as a Lua chunk that sets it again.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class PersistentDataManager
    {
        /// <summary>Lets the persistent components (PersistentPositionData) write their state into Lua.</summary>
        public static void Record()
        {
            foreach (PersistentPositionData data in Object.FindObjectsOfType<PersistentPositionData>())
            {
                data.OnRecordPersistentData();
            }
        }

        /// <summary>Lets the persistent components take their state back from Lua.</summary>
        public static void Apply()
        {
            foreach (PersistentPositionData data in Object.FindObjectsOfType<PersistentPositionData>())
            {
                data.OnApplyPersistentData();
            }
        }

        /// <summary>Nothing here records destroyed objects, so a level unload needs no notice.</summary>
        public static void LevelWillBeUnloaded()
        {
        }

        public static string GetSaveData()
        {
            Record();
            return DialogueLua.SerializeTables();
        }

        /// <summary>Replaces the Lua tables with the saved ones (the database fills what the save lacks), then applies.</summary>
        public static void ApplySaveData(string saveData)
        {
            if (string.IsNullOrEmpty(saveData))
            {
                return;
            }
            DialogueLua.ClearTables();
            Lua.Run(saveData);
            DialogueLua.AddDatabase(DialogueManager.MasterDatabase);
            Apply();
        }
    }
}
