/*
 * Drives talks with the mom NPC through the Game helpers, then checks what each talk changed:
 * friend points and the joy particle, the close-up camera, quest states, coins and items, the
 * scene change and how a female character is addressed. Each test first calls Game.Boot, then
 * reaches the living room through Game.LoadSceneWithPortals or Game.Meet, or loads the
 * CreateCharacter scene first. Time passes only through Engine.Run, ClockManager.TimeSkip and
 * Engine.Step, so the tests can check the clock-driven outcomes at exact points.
 */
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DialogueTests
{
    /// <summary>
    /// Single throws unless the NPC list of the loaded scene holds exactly one controller named
    /// mom, so each use needs her scene loaded first.
    /// </summary>
    private static NpcController Mom => Main.NpcManager.NpcControllerInSceneList.Single(npc => npc.name == "mom");

    [Fact]
    public void SayingGoodbyeToMomGivesHerFriendPointsAndShowsHerJoy()
    {
        Game.Boot();
        Game.LoadSceneWithPortals("PlayerLivingRoom");
        NpcBean momBean = Mom.NpcBean;
        Assert.False(momBean.IsFriend);

        Game.Talk(Mom, "Bye!");

        // Not yet a friend: her 10 points start again from 0, and 5 points are a level-2 joy.
        Assert.True(momBean.IsFriend);
        Assert.Equal(5, momBean.FriendPoint);
        Transform joy = Mom.GetComponentInChildren<EmotionController>().positivePaticle.transform;
        Assert.True(joy.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("positive_level2", joy.GetComponent<ParticleSystemRenderer>().material.name);
    }

    [Fact]
    public void TheCameraClosesInOnTheNpcGreetedOnceADayForPointsThatTheGodSpeechDoubles()
    {
        Game.Boot();
        NpcController mom = Game.Meet("PlayerLivingRoom", "mom");
        // One god speech item is put in the bag, so the expected points below are written as 2 *
        // 2: the greeting's 2, doubled by the item, as the test's name says.
        TradeTests.Item("tool_item_godspeech").Amount = 1;

        // While the greeting is open, the player model is hidden and the NPC avatar mesh is shown;
        // the reply brings the player model back.
        Game.Talk(mom);
        Assert.False(Main.PlayerManager.PlayerCharacterController.playerModel.activeSelf);
        Assert.True(mom.avatarComponent.avatarMesh.activeSelf);
        Game.Reply("Hello!");
        Assert.Equal(2 * 2, mom.NpcBean.FriendPoint);
        Assert.True(Main.PlayerManager.PlayerCharacterController.playerModel.activeSelf);

        // A second talk on the same day no longer offers the greeting, which gives its points once
        // a day.
        Game.Talk(mom);
        Assert.DoesNotContain("Hello!", Game.Replies);
    }

    [Fact]
    public void MomsQuestIsTrackedUntilTheBreadIsBroughtThenTakesItAndPays()
    {
        Game.Boot();
        NpcController mom = Game.Meet("PlayerLivingRoom", "mom");
        QuestBean quest = Main.QuestManager.QuestPod.QuestBeanDict["quest_welcome_to_fs"];
        Transform tracker = Main.UIManager.questTrackerPanel.transform;

        // Talk with a reply text picks that reply; Game.Line then holds the line mom says, and
        // Game.Continue moves past it.
        Game.Talk(mom, "Mission");
        Assert.Equal("Bring me three loaves of bread.", Game.Line);
        Game.Continue();
        Assert.Equal(QuestState.Active, quest.QuestState);
        Assert.Equal("quest_welcome_to_fs", mom.NpcBean.CurrentQuestName);

        // Its tracker entry opens the quest log at its details, with time stopped.
        tracker.Find("quest_welcome_to_fs/Button").SendMessage("OnClick");
        QuestLogController log = Main.UIManager.questLogController;
        Assert.True(log.questLogPanel.IsOpen);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Bring me three loaves of bread.", log.detailController.description.text);
        log.closeButton.SendMessage("OnClick");
        Assert.Equal(1, Time.timeScale);

        // Without the bread in the bag, asking again gives the waiting line and leaves the quest
        // active.
        Game.Talk(mom, "Mission");
        Assert.Equal("Come back when it's done.", Game.Line);
        Game.Continue();
        // The bread is given by setting the item amount directly, not by buying it.
        TradeTests.Item("food_item_bread").Amount = 3;
        Game.Talk(mom, "Mission");
        Assert.Equal("Well done, young man! Thank you.", Game.Line);
        Game.Continue();

        Assert.Equal(QuestState.Success, quest.QuestState);
        Assert.Equal(0, TradeTests.Item("food_item_bread").Amount);
        // AQuestBroughtAfterItsTimeLimitEndsWithoutItsReward finds 500 coins after a talk that
        // pays nothing, so 500 is the starting sum and 100 the quest's reward.
        Assert.Equal(500 + 100, TradeTests.Coin);
        Assert.Equal(5, mom.NpcBean.FriendPoint);
        Assert.Null(tracker.Find("quest_welcome_to_fs"));
        // The help button is for new players: it goes once the welcome quest is done.
        Assert.False(Main.UIManager.generalRoot.transform.Find("helpButton").gameObject.activeSelf);
    }

    [Fact]
    public void AQuestBroughtAfterItsTimeLimitEndsWithoutItsReward()
    {
        Game.Boot();
        NpcController mom = Game.Meet("PlayerLivingRoom", "mom");
        // Friends enough for her quest, which she offers the next morning.
        mom.NpcBean.FriendPoint = 20;
        // Skipping 24 hours moves to the next morning; the clock takes the skip on its next tick,
        // which Engine.Run(1.5f) lets happen before the talk.
        Main.ClockManager.TimeSkip(24);
        Engine.Run(1.5f);
        Game.Talk(mom, "Mission");
        Assert.Equal("Take your sister along and bring me three tomatoes within two days.", Game.Line);
        Game.Continue();

        // 49 hours is one hour past the two days (48 hours) the offer names, so the tomatoes
        // arrive late.
        Main.ClockManager.TimeSkip(49);
        Engine.Run(1.5f);
        TradeTests.Item("food_item_tomato").Amount = 3;
        Game.Talk(mom, "Mission");
        Assert.Equal("Too late, I'm afraid. Never mind.", Game.Line);
        Game.Continue();

        // A late quest still ends in the Success state, but the tomatoes stay at 3 and the coins
        // at 500: nothing is taken and nothing is paid.
        Assert.Equal(QuestState.Success, Main.QuestManager.QuestPod.QuestBeanDict["quest_mom_3"].QuestState);
        Assert.Equal(3, TradeTests.Item("food_item_tomato").Amount);
        Assert.Equal(500, TradeTests.Coin);
    }

    [Fact]
    public void MomLetsThePlayerGoOutside()
    {
        Game.Boot();
        Game.LoadSceneWithPortals("PlayerLivingRoom");

        Game.Talk(Mom, "Can your son go out to play?");
        // The reply leads to a scene change, which Engine.Run(3f) gives time to finish before the
        // active scene is checked.
        Engine.Run(3f);

        Assert.Equal("PlayerHouse", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ACreatedHeroineIsSpokenToAsOne()
    {
        Game.Boot();
        Game.LoadScene("CreateCharacter");
        var scene = Main.NavigationManager.GetActiveSceneController().transform;
        // The character is made as a female named Ann before the create button is clicked;
        // Engine.Run(3f) lets the creation finish before the living room loads.
        scene.Find("Female").GetComponent<UIToggle>().value = true;
        scene.Find("nameInput").GetComponent<UIInput>().value = "Ann";
        scene.Find("CreateButton").SendMessage("OnClick");
        Engine.Run(3f);
        Game.LoadScene("PlayerLivingRoom", new Vector3(0, 0, -6));
        Engine.Run(1.5f);

        Game.Talk(Mom);

        Assert.Equal("Good morning, miss!", Game.Line);
        Assert.Contains("Can your daughter go out to play?", Game.Replies);
    }
}
