/*
 * Loads the game on Awake and on Load, and saves through the same GameSaver. Reset wipes all
 * PlayerPrefs and then quits.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    [SerializeField] private GameSaver gameSaver;
    
    private void Awake()
    {
        gameSaver.LoadGame();
    }

    public void Load()
    {
        gameSaver.LoadGame();
    }

    public void Save(bool isShowUI = false)
    {
        // With the debug no-save flag set, nothing is saved and no save UI is shown.
        if (Main.DebugManager.isDebugNotSave)
            return;
        
        if (isShowUI)
            Main.UIManager.savePanelController.ShowSaveUI();

        var playerCharacterController = Main.PlayerManager.PlayerCharacterController;
        var savedPositionDataOnPlayerCharacterController = !playerCharacterController ? null : playerCharacterController.GetComponent<PersistentPositionData>();
        
        var ghostPositionData = Main.GhostManager.ghostController.GetComponent<PersistentPositionData>();

        // The position components are enabled only around SaveGame. The player's is turned off
        // right after it, while the ghost's stays on until the 0.1 delay passes.
        if (savedPositionDataOnPlayerCharacterController != null)
        {
            savedPositionDataOnPlayerCharacterController.enabled = true;
        }
        ghostPositionData.enabled = true;
        
        // The clock's current time is stored as a string Dialogue System Lua variable before
        // saving.
        DialogueLua.SetVariable("currentTime", Main.ClockManager.CurrentTime.ToString());
        gameSaver.SaveGame();

        if (savedPositionDataOnPlayerCharacterController)
        {
            savedPositionDataOnPlayerCharacterController.enabled = false;
        }

        CoroutineUtil.Instance.Wait(0.1f, x =>
        {
            ghostPositionData.enabled = false;
        });
    }

    public void Reset()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        
        Application.Quit();
    }
    
}
