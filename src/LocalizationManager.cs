/*
 * Keeps the current language in the Dialogue System Lua variable "currentLanguage". On the first
 * read it picks a default from the player's state or the device language. Changes are pushed to
 * the DialogueSystemController, both quest trackers and the save.
 */
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.NGUI;
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{
    private const string LANGUAGE_KEY = "currentLanguage";

    public string CurrentLanguage
    {
        get
        {
            Lua.Result storedLanguage = DialogueLua.GetVariable(LANGUAGE_KEY);
            // When the stored value reads as "nil", SetToSystemLanguage stores a default before
            // the variable is read again below.
            if (storedLanguage.AsString == "nil")
            {
                SetToSystemLanguage();
            }

            return DialogueLua.GetVariable(LANGUAGE_KEY).AsString;
        }
        set
        {
            DialogueLua.SetVariable(LANGUAGE_KEY, value);
        }
    }

    public void SetUpLanguage()
    {
        Main.DialogueSystemController.SetLanguage(CurrentLanguage);
        Debug.Log(Localization.Language);
    }

    public void SetToSystemLanguage()
    {
        // A player with IsCreateCharacter set gets Thai, whatever the device language is.
        if (Main.PlayerManager.Player.PlayerBean.IsCreateCharacter)
        {
            CurrentLanguage = Localization.GetLanguage(SystemLanguage.Thai);
        }
        else
        {
            CurrentLanguage = Localization.GetLanguage(Application.systemLanguage);
        }

        Main.DialogueSystemController.SetLanguage(CurrentLanguage);
    }

    public void ChangeLanguage(SystemLanguage language)
    {
        CurrentLanguage = Localization.GetLanguage(language);
        Main.DialogueSystemController.SetLanguage(CurrentLanguage);
        // Both trackers are refreshed only after SetLanguage has switched the language, and the
        // choice is saved last.
        Main.UIManager.questLogController.UpdateTracker();

        NGUIQuestTracker nGUIQuestTracker = Main.DialogueSystemController.GetComponent<NGUIQuestTracker>();
        nGUIQuestTracker.UpdateTracker();
        Debug.Log(Localization.Language);
        Main.SaveManager.Save(true);
    }
}
