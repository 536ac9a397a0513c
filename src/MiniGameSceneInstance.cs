/*
 * Base for mini-game scenes. Init freezes the clock, applies the time cost stored on the NPC
 * behaviour that launched the game, starts the music, and shows the game's tutorial the first time
 * it is played. Subclasses use the same NPC behaviour to award friend points from a star rating
 * and to roll random item rewards, which go to the trade manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using ProjectMiryn.SceneInstance;
using UnityEngine;

public abstract class MiniGameSceneInstance<T> : SceneInstance<T> where T : MonoBehaviour
{
    private NpcMiniGameBehaviourBean npcMiniGameBehaviourBean;

    /// <summary>
    /// key : miniGame type, value : turorialtype
    /// </summary>
    private readonly Dictionary<MiniGameType, TutorialType> dictTutorialMiniGame = new Dictionary<MiniGameType, TutorialType>
    {
        { MiniGameType.Fitness, TutorialType.MiniGameFitness },
        { MiniGameType.FlowerShop, TutorialType.MiniGameFlowerShop },
        { MiniGameType.Food, TutorialType.MiniGameFood },
        { MiniGameType.Garbage, TutorialType.MiniGameGarbageFactory },
        { MiniGameType.GreenHouse, TutorialType.MiniGameGreenHouse },
        { MiniGameType.Grocery, TutorialType.MiniGameGrocery },
        { MiniGameType.Toilet, TutorialType.MiniGameToilet },
        { MiniGameType.ToiletTemple, TutorialType.MiniGameToiletTemple },
        { MiniGameType.Bacteria, TutorialType.MiniGameBacteria },
        { MiniGameType.Exam, TutorialType.MiniGameExam }
    };

    /// <summary>
    /// Maps each mini-game scene to its game type; CheckToShowTips throws if the active scene is
    /// missing here.
    /// </summary>
    private Dictionary<SceneType, MiniGameType> dictSceneMiniGame = new Dictionary<SceneType, MiniGameType>
    {
        { SceneType.MiniGameFitness, MiniGameType.Fitness },
        { SceneType.MiniGameFlowerShop, MiniGameType.FlowerShop },
        { SceneType.MiniGameFood, MiniGameType.Food },
        { SceneType.MiniGameGarbageFactory, MiniGameType.Garbage },
        { SceneType.MiniGameGreenHouse, MiniGameType.GreenHouse },
        { SceneType.MiniGameGrocery, MiniGameType.Grocery },
        { SceneType.MiniGameToilet, MiniGameType.Toilet },
        { SceneType.MiniGameToiletTemple, MiniGameType.ToiletTemple },
        { SceneType.MiniGameBacteria, MiniGameType.Bacteria },
        { SceneType.MiniGameExam, MiniGameType.Exam }
    };

    /// <summary>
    /// Both callbacks are read during Init, so they only take effect if assigned before it runs;
    /// either may stay null.
    /// </summary>
    public Action doBeforeTutorial;
    public Action doAfterTutorial;

    public override void Init()
    {
        Main.UIManager.SetActiveMainUIPanel(false);
        npcMiniGameBehaviourBean = Main.MiniGameManager.LastNpcMiniGameBehaviourBean;
        Main.ClockManager.IsTimeStop = true;

        // Without a launching NPC behaviour, the skip is zero.
        var timeSkip = !npcMiniGameBehaviourBean.IsNotNull() ? 0 : npcMiniGameBehaviourBean.timeSkip;
        Main.ClockManager.TimeSkip(timeSkip);
        PlayBgm();
        CheckToShowTips();
    }

    private void CheckToShowTips()
    {
        var currentScene = Main.NavigationManager.GetActiveScene();
        var currentMiniGame = dictSceneMiniGame[currentScene];

        // The Lua flag name is "hasPlay" followed by the game type's name, for example
        // "hasPlayFitness". Once the flag is true, the tutorial is not shown again.
        var isPlayedTutorial = DialogueLua.GetVariable("hasPlay" + currentMiniGame);
        if (isPlayedTutorial.HasReturnValue && isPlayedTutorial.AsBool)
        {
            return;
        }

        if (doBeforeTutorial != null)
        {
            doBeforeTutorial();
        }

        Main.TutorialManager.OpenDialog(dictTutorialMiniGame[currentMiniGame], () =>
        {
            if (doAfterTutorial != null)
            {
                doAfterTutorial();
            }
        });
        // The flag is set as soon as the dialog is opened, so it is already true while the
        // tutorial is still showing.
        DialogueLua.SetVariable("hasPlay" + currentMiniGame, true);
    }

    protected void SetFriendPointReceivedFromStar(int star)
    {
        // When no NPC behaviour launched the game, no points are given and the manager's last
        // received amount keeps its previous value.
        if (npcMiniGameBehaviourBean.IsNotNull())
        {
            BuffBean buff = Main.BuffManager.BuffBeanDict[BuffType.IncreaseMiniGameStar];
            if (buff.IsHave)
            {
                // With the buff, the rating rises by one and is kept within 1 to 3: 3 stays 3, 2
                // becomes 3 and 0 becomes 1. Without the buff, the star value passes through
                // unclamped.
                star = Mathf.Clamp(star += 1, 1, 3);
            }

            var friendPointReceived = npcMiniGameBehaviourBean.friendPointReceive.GetFriendPointFromStar(star);
            npcMiniGameBehaviourBean.NpcBean.FriendPoint += friendPointReceived;
            Main.MiniGameManager.FriendPointReceived = friendPointReceived;
        }
    }

    protected List<ItemTradeBean> GetListItemReceive()
    {
        var itemReceives = !npcMiniGameBehaviourBean.IsNotNull()
            ? new List<ItemReceiveParserBean>(0)
            : npcMiniGameBehaviourBean.itemReceives;
        // Each reward entry is rolled independently against its own percentage, so any number of
        // entries, including none, may be returned.
        return itemReceives
            .FindAll(x => RandomUtil.RandomPercent(x.percentage))
            .Select(x => ItemTradeBean.CreateTradeBeanFromID(x.itemID, x.amount)).ToList();
    }

    protected void UpdateItemReceive(List<ItemTradeBean> itemList)
    {
        Main.TradeManager.AddItemTrade(itemList);
    }
}
