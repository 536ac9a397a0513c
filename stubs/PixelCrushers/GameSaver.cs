// Stand-in for PixelCrushers.DialogueSystem.GameSaver: keeps the save data in PlayerPrefs.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class GameSaver : MonoBehaviour
    {
        public string playerPrefsKey = "savedgame";

        public void SaveGame()
        {
            PlayerPrefs.SetString(playerPrefsKey, PersistentDataManager.GetSaveData());
            PlayerPrefs.Save();
        }

        /// <summary>Applies the saved data when there is any.</summary>
        public void LoadGame()
        {
            if (PlayerPrefs.HasKey(playerPrefsKey))
            {
                PersistentDataManager.ApplySaveData(PlayerPrefs.GetString(playerPrefsKey));
            }
        }
    }
}
