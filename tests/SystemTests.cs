/*
 * Checks system flows that cross scenes: switching language from the settings, a one-time
 * tutorial, the ending with credits, and unlocking debug mode from a code panel. Each test boots,
 * triggers UI by sending OnClick or by holding keys for a step, and runs the engine long enough
 * for scene changes before asserting.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using Xunit;

public class SystemTests
{
    [Fact]
    public void ChoosingEnglishInTheSettingsAsksThenSwitchesTheLanguageAndGoesToLogin()
    {
        Game.Boot();
        Game.LoadScene("PlayerLivingRoom");
        // Starting in Thai with the Thai font loaded makes the switch to English observable.
        Main.LocalizationManager.ChangeLanguage(SystemLanguage.Thai);
        FontManager.Instance.LoadFont();
        Assert.Equal("Thai", FontManager.Instance.Font.name);
        Main.UIManager.generalRoot.transform.Find("settingButton").gameObject.SendMessage("OnClick");
        Engine.Step();

        // The English toggle only opens a confirmation; the language stays "th" until OK is
        // pressed.
        Main.UIManager.permanentRoot.transform.Find("SettingPanel/container/engToggle").gameObject.SendMessage("OnClick");
        GameObject confirm = Main.UIManager.changeLanguageController.transform.Find("Confirm").gameObject;
        Assert.True(confirm.activeSelf);
        Assert.Equal("th", Main.LocalizationManager.CurrentLanguage);

        Main.UIManager.changeLanguageController.transform.Find("Confirm/OK").gameObject.SendMessage("OnClick");
        // Two seconds let the switch finish and the Login scene load.
        Engine.Run(2f);

        Assert.False(confirm.activeSelf);
        Assert.Equal("en", DialogueLua.GetVariable("currentLanguage").AsString);
        Assert.Equal("English", Localization.language);
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        FontManager.Instance.LoadFont();
        Assert.Equal("Default", FontManager.Instance.Font.name);

        // The choice was saved at once, so the next start speaks it.
        Game.Boot(restart: true);
        Assert.Equal("English", Localization.language);
    }

    [Fact]
    public void TheBedroomShowsItsTutorialOnceAndClosingItHidesTheDialog()
    {
        Game.Boot();
        Game.LoadScene("PlayerBedRoom");

        TutorialViewController dialog = Object.FindObjectOfType<TutorialViewController>();
        Assert.True(dialog.gameObject.activeSelf);
        Assert.Equal(TutorialType.WelcomeToFS21, Main.TutorialManager.currentType);
        dialog.transform.Find("closeButton").gameObject.SendMessage("OnClick");
        Assert.False(dialog.gameObject.activeSelf);

        // Loading the bedroom again does not show the tutorial dialog again.
        Game.LoadScene("PlayerBedRoom");
        Engine.Step();
        Assert.False(dialog.gameObject.activeSelf);
    }

    [Fact]
    public void CleaningUpTheTownForNengRollsTheCreditsThenClosesHerQuestAndGoesBackToLogin()
    {
        Game.Boot();
        // The next morning Neng asks for the town to be cleaned up.
        NpcController neng = Game.Meet("PlayerHouse", "neng", 25);
        Game.Talk(neng, "Mission");
        Game.Continue();
        Assert.Equal(QuestState.Active, Main.QuestManager.QuestPod.QuestBeanDict["quest_neng_1"].QuestState);
        // Twenty of each key item satisfies Neng's mission.
        foreach (string item in new[] { "key_item_trash_neng", "key_item_seatrash_neng", "key_item_peter_neng" })
        {
            Main.ItemManager.ItemPod.ItemBeanDict[item].Amount = 20;
        }
        Game.Talk(neng, "Mission");
        Assert.Equal("You cleaned up the whole town. Thank you!", Game.Line);
        Game.Reply("Bye!");
        // Three seconds after the goodbye the ending scene is active.
        Engine.Run(3f);
        Assert.Equal("EndScene", SceneManager.GetActiveScene().name);
        // No passer-by crosses the credits.
        Assert.Empty(MonoSingleton<WalkablePooling>.Instance.gameObject.GetComponentsInChildren<NpcWalkController>(true));
        EndSceneController end = EndSceneController.Instance;
        Assert.False(end.transform.Find("Credit").gameObject.activeSelf);

        // The timeline's credit clip starts.
        PlayableGraph graph = PlayableGraph.Create();
        ((EndScenePlayableAsset)ScriptableObject.CreateInstance(typeof(EndScenePlayableAsset))).CreatePlayable(graph, end.gameObject);
        graph.Play();
        Assert.True(end.transform.Find("Credit").gameObject.activeSelf);
        end.transform.Find("skipButton").gameObject.SendMessage("OnClick");
        // Skip doubles the time scale; by Login it is back to 1.
        Assert.Equal(2f, Time.timeScale);
        Engine.Run(6f);

        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        // Only after the credits does the quest close as a success, the trash items are spent, and
        // the saved scene becomes the bedroom.
        Assert.Equal(QuestState.Success, Main.QuestManager.QuestPod.QuestBeanDict["quest_neng_1"].QuestState);
        Assert.Equal(0, Main.ItemManager.ItemPod.ItemBeanDict["key_item_trash_neng"].Amount);
        Assert.Equal(SceneType.PlayerBedRoom, Main.NavigationManager.SaveScene);
    }

    [Fact]
    public void TheCodePanelSwitchesDebugModeOnAndTheHotkeysThenWork()
    {
        Game.Boot();
        Game.EnterRoom("PlayerLivingRoom");
        Transform settings = Main.UIManager.permanentRoot.transform.Find("SettingPanel/container");
        UIPanel panel = settings.Find("debugPanel").GetComponent<UIPanel>();
        int coin = Main.PlayerManager.Player.PlayerBean.Coin;

        // Before debug mode is on, M leaves the coins unchanged.
        Input.SetKey(KeyCode.M, true);
        Engine.Step();
        Input.SetKey(KeyCode.M, false);
        Assert.Equal(coin, Main.PlayerManager.Player.PlayerBean.Coin);

        Main.UIManager.generalRoot.transform.Find("settingButton").gameObject.SendMessage("OnClick");
        Engine.Step();
        Assert.Equal(0f, panel.alpha);
        // Five clicks on the opener make the hidden code panel fully visible.
        for (int i = 0; i < 5; i++)
        {
            settings.Find("debugPanelOpener").gameObject.SendMessage("OnClick");
        }
        Assert.Equal(1f, panel.alpha);
        foreach (char digit in "870044")
        {
            panel.transform.Find("Digit" + digit).gameObject.SendMessage("OnClick");
        }
        Assert.Equal("Debug", panel.transform.Find("numLabel").GetComponent<UILabel>().text);
        Assert.True(Main.DebugManager.IsDebug);
        // Back hides the panel again, while a debug label stays on screen.
        settings.Find("backButton").gameObject.SendMessage("OnClick");
        Engine.Step();
        Assert.Equal(0f, panel.alpha);
        Assert.True(Main.UIManager.permanentRoot.transform.Find("DebugLabel/label").gameObject.activeSelf);

        Input.SetKey(KeyCode.M, true);
        Engine.Step();
        Input.SetKey(KeyCode.M, false);
        // In debug mode, M adds 1,000,000 coins.
        Assert.Equal(coin + 1000000, Main.PlayerManager.Player.PlayerBean.Coin);
        Input.SetKey(KeyCode.Space, true);
        Engine.Step();
        Input.SetKey(KeyCode.Space, false);
        // Space sets the player's agent speed to ten times 3.5, that is 35.
        Assert.Equal(3.5f * 10f, Main.PlayerManager.PlayerMovement.agent.speed);
    }
}
