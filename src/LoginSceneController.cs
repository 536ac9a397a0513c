/*
 * Sets up the login screen with the clock stopped and the main UI hidden, then binds its buttons.
 * Login loads either character creation or the saved scene. The language button opens a panel
 * offering the other language and refreshes the label when the panel reports back.
 */
using PixelCrushers.DialogueSystem.NGUI;
using UnityEngine;

public class LoginSceneController : SceneInstance<LoginSceneController>
{
    [SerializeField] private UIButton loginButton;
    [SerializeField] private UIButton fanPageButton;
    [SerializeField] private GameObject warningContainer;
    [SerializeField] private UIButton exitGameButton;
    [SerializeField] private UIButton closeWarningButton;
    [SerializeField] private UIButton languageButton;
    [SerializeField] private UILabel languageLabel;

    private bool isThai;
    public string BundleVersion => "v" + MirynConstants.BUNDLE_VERSION;

    public override void Init()
    {
        Main.UIManager.SetActiveMainUIPanel(false);
        Main.ClockManager.IsTimeStop = true;
        Main.DayNightManager.Init(false);
        isThai = Main.LocalizationManager.CurrentLanguage == "th";
        languageLabel.text = isThai ? "ไทย" : "ENG";


        // Devices reporting 1024 MB of system memory or less get the warning panel.
        if (SystemInfo.systemMemorySize <= 1 * 1024)
        {
            warningContainer.SetActive(true);
        }

        var isCreateCharacter = Main.PlayerManager.Player.PlayerBean.IsCreateCharacter;
        // The target is fixed when Init runs: a player with no created character goes to character
        // creation, and any other player goes to the scene stored as the save point.
        var sceneToLoad = !isCreateCharacter ? SceneType.CreateCharacter : Main.NavigationManager.SaveScene;

        EventDelegate.Add(loginButton.onClick, () => { LoadRootScene(sceneToLoad); });
        EventDelegate.Add(fanPageButton.onClick, () => { Main.UIManager.facebookPanelController.ToggleFacebookConfirmPanel(); });
        EventDelegate.Add(exitGameButton.onClick, () => { Exit(); });
        EventDelegate.Add(closeWarningButton.onClick, () => { warningContainer.SetActive(false); });
        EventDelegate.Add(languageButton.onClick, () =>
            { Main.UIManager.changeLanguageController.OpenPanel(ChangeLanguage(), UpdateViewLanguage); });
    }

    /// <summary>
    /// Returns the language to switch to, the opposite of the one shown: Thai gives English, and
    /// anything else gives Thai.
    /// </summary>
    public SystemLanguage ChangeLanguage()
    {
        return isThai ? SystemLanguage.English : SystemLanguage.Thai;
    }

    public void UpdateViewLanguage()
    {
        isThai = Main.LocalizationManager.CurrentLanguage == "th";
        languageLabel.text = isThai ? "ไทย" : "ENG";
    }

    public void Exit()
    {
        Application.Quit();
    }
}
