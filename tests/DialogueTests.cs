using System;
using System.Linq;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.NGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class DialogueTests
{
    /// <summary>
    /// The game's first scene (Login here, as after the splash), then the named scene holding a warp
    /// portal, so the player spawns there and the NPCs of the hour are placed.
    /// </summary>
    private static void LoadSceneWithPortal(string sceneName)
    {
        Game.LoadScene("Login");
        Game.LoadScene(sceneName, new Vector3(0, 0, -6));
        Engine.Run(1.5f);
    }

    [Fact]
    public void SayingGoodbyeToMomGivesHerFriendPointsAndShowsHerJoy()
    {
        Game.Boot();
        LoadSceneWithPortal("PlayerLivingRoom");
        NpcController mom = Main.NpcManager.NpcControllerInSceneList.Single(npc => npc.name == "mom");
        NpcBean momBean = mom.NpcBean;
        Assert.False(momBean.IsFriend);

        mom.SendMessage("OnClick");
        Engine.Run(1f);
        var ui = Object.FindObjectOfType<NGUIDialogueUI>();
        ui.continueButton.SendMessage("OnClick");
        Engine.Step();
        ui.ResponseButtons.Single().SendMessage("OnClick");
        Engine.Step();

        // Not yet a friend: her 10 points start again from 0, and 5 points are a level-2 joy.
        Assert.True(momBean.IsFriend);
        Assert.Equal(5, momBean.FriendPoint);
        Transform joy = mom.GetComponentInChildren<EmotionController>().positivePaticle.transform;
        Assert.True(joy.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("positive_level2", joy.GetComponent<ParticleSystemRenderer>().material.name);
    }

    [Fact]
    public void ScriptsInAConversationGiveFriendPointsToTheNpcSpokenToWhomTheCameraCulls()
    {
        Game.Boot();
        NpcController mom = TradeTests.Meet("PlayerLivingRoom", "mom");
        mom.SendMessage("OnClick");
        Engine.Run(1f);

        Lua.Run("SetFriendPoint(3); AddGreetingFriendPoint(2)");
        Assert.Equal(5, mom.NpcBean.FriendPoint);
        CameraUtil.Instance.MainCamera.GetComponent<CameraSequenceController>().CullPlayer();
        Assert.False(mom.avatarComponent.avatarMesh.activeSelf);
    }

    [Fact]
    public void AQuestStartedFromDialogueIsTrackedUntilItEndsAndRunsOutOfTime()
    {
        Game.Boot();
        LoadSceneWithPortal("PlayerLivingRoom");
        QuestBean quest = Main.QuestManager.QuestPod.QuestBeanDict["quest_mom_3"];
        Transform tracker = Main.UIManager.questTrackerPanel.transform;

        Lua.Run("StartQuest('quest_mom_3')");
        Assert.Equal(QuestState.Active, quest.QuestState);
        Assert.Equal("quest_mom_3", quest.NpcBean.CurrentQuestName);
        Assert.Contains(Main.UIManager.questLogController.trackedQuest, tracked => tracked.name == "quest_mom_3");
        Assert.True(Lua.Run("return CheckEndQuest('quest_mom_3')").AsBool);

        // Its tracker entry opens the quest log at its details, with time stopped.
        Engine.Step();
        tracker.Find("quest_mom_3/Button").SendMessage("OnClick");
        QuestLogController log = Main.UIManager.questLogController;
        Assert.True(log.questLogPanel.IsOpen);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("quest_mom_3_desc", log.detailController.description.text);
        log.closeButton.SendMessage("OnClick");
        Assert.False(log.questLogPanel.IsOpen);
        Assert.Equal(1, Time.timeScale);

        // Its time limit is 48 hours from the start.
        Main.ClockManager.TimeSkip(49);
        Assert.False(Lua.Run("return CheckEndQuest('quest_mom_3')").AsBool);

        Lua.Run("EndQuest('quest_mom_3')");
        Engine.Step();
        Assert.Equal(QuestState.Success, quest.QuestState);
        Assert.Empty(Main.UIManager.questLogController.trackedQuest);
        Assert.Null(tracker.Find("quest_mom_3"));
    }

    [Fact]
    public void DialogueGivesAndTakesItemsAndMoney()
    {
        Game.Boot();
        LoadSceneWithPortal("PlayerBedRoom");
        ItemBean bread = Main.ItemManager.ItemPod.ItemBeanDict["food_item_bread"];
        PlayerBean player = Main.PlayerManager.Player.PlayerBean;

        Lua.Run("ItemAmountChange('food_item_bread', 3); AddRemoveMoney(-50)");
        Assert.Equal(5, bread.Amount);
        Assert.Equal(450, player.Coin);

        Lua.Run("ItemAmountChange('food_item_bread', -2.9); AddRemoveMoney(20)");
        Assert.Equal(3, bread.Amount);
        Assert.Equal(470, player.Coin);
    }

    [Fact]
    public void DialogueChangesTheScene()
    {
        Game.Boot();
        LoadSceneWithPortal("PlayerLivingRoom");

        Lua.Run("ChangeScene('PlayerBedRoom')");
        Engine.Run(3f);

        Assert.Equal("PlayerBedRoom", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ACreatedHeroineIsSpokenToAsOne()
    {
        Game.Boot();
        Game.LoadScene("CreateCharacter");
        var scene = Main.NavigationManager.GetActiveSceneController().transform;
        scene.Find("Female").GetComponent<UIToggle>().value = true;
        scene.Find("nameInput").GetComponent<UIInput>().value = "Ann";
        scene.Find("CreateButton").SendMessage("OnClick");
        Engine.Run(3f);

        // A text label localized on change, as the game's lines are: {0}-{2} take her wording.
        var line = Object.Instantiate(Resources.Load<UILabel>("Prefabs/UI/Line"));
        line.gameObject.AddComponent<SetLocalizeOnChange>();
        Engine.Step();
        line.text = "{0} {1} {2}";
        Assert.Equal("dialogue_female_short dialogue_female_long dialogue_female_self", line.text);
    }
}
