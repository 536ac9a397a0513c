using System;
using System.Linq;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.NGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class NpcTests
{
    private static NpcController InScene(string npcName)
    {
        return Main.NpcManager.NpcControllerInSceneList.Find(npc => npc.name == npcName);
    }

    /// <summary>Moves the game clock an hour on; the next tick runs the hour's actions.</summary>
    private static void NextHour(int hours = 1)
    {
        Main.ClockManager.TimeSkip(hours);
        Engine.Run(1.1f);
    }

    [Fact]
    public void ScheduledNpcsComeInTheirHoursAndWalkOffAfterwardsWhilePassersByWalk()
    {
        Game.Boot();
        Game.LoadSceneWithPortals("School");

        // 07:00: the sister's school hours (08-16) have not begun; Neng, scheduled elsewhere,
        // passes by from one portal to the other within a few seconds, then leaves.
        Assert.Null(InScene("sister"));
        NpcWalkController passerBy = MonoSingleton<WalkablePooling>.Instance
            .gameObject.GetComponentsInChildren<NpcWalkController>(true).Single(walker => walker.npcBean.Name == "neng");
        PassesBy(passerBy);
        NextHour();
        NpcController sister = InScene("sister");
        Assert.NotNull(sister);
        Assert.Equal(new Vector3(4, 0, 4), sister.transform.position);

        NextHour(8);
        Assert.Null(InScene("sister"));
        Assert.True(sister != null);
        Engine.Run(12f);
        Assert.True(sister == null);

        // The next morning the same walker, taken from the pool while hidden, passes by again.
        NextHour(15);
        Game.LoadSceneWithPortals("School");
        PassesBy(passerBy);
    }

    /// <summary>The walker comes out within a few seconds, walks to another portal and is hidden there.</summary>
    private static void PassesBy(NpcWalkController passerBy)
    {
        for (int i = 0; i < 44 && !passerBy.gameObject.activeSelf; i++)
        {
            Engine.Run(0.25f);
        }
        Assert.True(passerBy.gameObject.activeSelf);
        Vector3 from = passerBy.transform.position;
        Vector3 to = passerBy.agent.destination;
        Assert.NotEqual(from, to);
        Engine.Run(8f);
        Assert.False(passerBy.gameObject.activeSelf);
        Assert.Equal(to, passerBy.transform.position);
    }

    [Fact]
    public void TalkingToAnNpcRunsItsConversationWithItsMarkerOffMeanwhile()
    {
        Game.Boot();
        Game.LoadSceneWithPortals("PlayerLivingRoom");
        NpcController mom = InScene("mom");
        var marker = mom.transform.Find("TalkMarker").gameObject;
        var moodMarker = mom.transform.Find("FriendMarker").gameObject;
        // Walking up to her brings her into the player's talk range.
        Assert.False(marker.activeSelf);
        Game.ClickGround(mom.transform.position + new Vector3(0, 0, -3));
        Engine.Run(4f);
        Assert.True(marker.activeSelf);

        Game.Talk(mom);
        Assert.True(DialogueManager.IsConversationActive);
        Assert.False(marker.activeSelf);
        Assert.False(moodMarker.activeSelf);
        Assert.False(Main.PlayerManager.PlayerMovement.handleInput);
        Assert.Equal("Good morning, young man!", Game.Line);

        Game.Reply("Bye!");
        Assert.False(DialogueManager.IsConversationActive);
        // Her goodbye made her a friend: her mood (5 points, a smile) now shows over her head.
        Assert.False(marker.activeSelf);
        Assert.True(moodMarker.activeSelf);
        Assert.Equal("emo_smile", moodMarker.GetComponent<ParticleSystemRenderer>().material.name);
        Assert.True(Main.PlayerManager.PlayerMovement.handleInput);

        // Walking away takes her out of the talk range.
        Game.ClickGround(new Vector3(0, 0, -6));
        Engine.Run(4f);
        Assert.False(moodMarker.activeSelf);
    }

    [Fact]
    public void ACompanionPlacedByHerScheduleStaysWhenHerHoursEnd()
    {
        Game.Boot();
        Game.LoadSceneWithPortals("School");
        // Her schedule places her at 08:00; another hour's batch passes before she is asked along.
        NextHour();
        NextHour(2);
        Lua.Run("StartQuest('quest_mom_3'); StartFollow('sister')");

        // 16:00 ends her school hours.
        NextHour(6);
        Engine.Run(12f);
        NpcController sister = InScene("sister");
        Assert.True(sister != null);
        Assert.Equal(new[] { sister }, Main.NpcManager.NpcControllerOfFollowList);
    }

    [Fact]
    public void TheSergeantsErrandBringsFernIntoTheSceneAndLetsHerGo()
    {
        Game.Boot();
        // The next morning the sergeant stands at the clock tower with an errand.
        NpcController sergeant = Game.Meet("ClockTower", "sommaisergeant", 25);
        Assert.Equal(new Vector3(-5, 0, 3), sergeant.transform.position);
        Assert.Null(InScene("fern"));

        Game.Talk(sergeant, "Mission");
        Assert.Equal("Take Fern along and bring me a loaf of bread.", Game.Line);
        Game.Continue();
        NpcController fern = InScene("fern");
        Assert.Equal(new[] { fern }, Main.NpcManager.NpcControllerOfFollowList);

        Main.ItemManager.ItemPod.ItemBeanDict["food_item_bread"].Amount = 1;
        Game.Talk(sergeant, "Mission");
        Game.Continue();
        Engine.Run(0.5f);
        Assert.False(Main.NpcManager.NpcPod.NpcBeanDict["fern"].IsFollow);
        Assert.True(fern == null);
        Assert.Equal(QuestState.Success, Main.QuestManager.QuestPod.QuestBeanDict["daily_sommaisergeant_4"].QuestState);
    }

    [Fact]
    public void MomsErrandTakesTheSisterAlongUntilItIsDone()
    {
        Game.Boot();
        // The next morning Mom has an errand.
        NpcController mom = Game.Meet("PlayerLivingRoom", "mom", 25);
        Transform player = Main.PlayerManager.PlayerMovement.transform;

        Game.Talk(mom, "Mission");
        Assert.Equal("Take your sister out and bring me a tomato.", Game.Line);
        Game.Continue();
        NpcController sister = InScene("sister");
        Assert.Equal(new[] { sister }, Main.NpcManager.NpcControllerOfFollowList);
        Assert.Equal(player.gameObject, sister.GetComponent<NpcFollowController>().targetToChase);
        player.position = new Vector3(6, 0, 0);
        Engine.Run(4f);
        Assert.True(Vector3.Distance(sister.transform.position, player.position) < 4f);

        Main.ItemManager.ItemPod.ItemBeanDict["food_item_tomato"].Amount = 1;
        Game.Talk(mom, "Mission");
        Game.Continue();
        Engine.Run(0.5f);
        NpcBean sisterBean = Main.NpcManager.NpcPod.NpcBeanDict["sister"];
        Assert.False(sisterBean.IsFollow);
        Assert.True(sister == null);
        Assert.Empty(Main.NpcManager.NpcControllerOfFollowList);
        // Thanks for coming along: not yet a friend, she starts from 0.
        Assert.Equal(2, sisterBean.FriendPoint);
    }
}
