/*
 * Holds scene references to the main UI roots and panels for other code to use, and shows or hides
 * the general root and the main UI panel.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public GeneralRootController generalRoot;
    public GameObject mainUIPanel;
    public GameObject dialogueRoot;
    public GameObject questTrackerPanel;
    public GameObject permanentRoot;
    public QuestLogController questLogController;
    public ColumnPanelController columnPanel;
    public SavePanelController savePanelController;
    public FacebookPanelController facebookPanelController;
    public ChangeLanguageController changeLanguageController;
    public PlayGamePanelController playGamePanelController;

    public void SetActiveGeneralRoot(bool isActive)
    {
        generalRoot.gameObject.SetActive(isActive);
    }
    
    public void SetActiveMainUIPanel(bool isActive)
    {
        if (isActive)
        {
            // Showing the main panel resets Time.timeScale to 1, while hiding it leaves the time
            // scale unchanged.
            Time.timeScale = 1;
        }
        
        mainUIPanel.gameObject.SetActive(isActive);
    }
}
