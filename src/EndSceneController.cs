/*
 * Plays the ending sequence. Init moves the game clock forward eleven hours, hides the main camera
 * and UI, and freezes the clock. ShowCredit fades the credits in and scrolls them. When the scroll
 * ends, ExitEndScene waits, completes a quest, zeroes four key items, saves with the bedroom as
 * the resume scene and returns to login. The skip button doubles Time.timeScale, and the exit step
 * sets it back to 1.
 */
using System;
using System.Linq;
using DG.Tweening;
using UniRx;
using UnityEngine;

public class EndSceneController : SceneInstance<EndSceneController>
{
    [SerializeField] private GameObject credit;
    [SerializeField] private UITable table;
    [SerializeField] private float creditDuration;
    [SerializeField] private float waitChangeScene;
    [SerializeField] private UIButton skipButton;
    [SerializeField] private AnimationCurve animationCurve;

    [SerializeField] private TweenAlpha tweenAlpha;

    public override void Init()
    {
        Main.JallalixSoundManager.PlayMusic(audioClipBGM);
        var timeDifference = new TimeSpan(11, 00, 00);
        Main.ClockManager.CurrentTime += timeDifference;
        Main.ClockManager.CurrentTime.AddHours(1);
        credit.SetActive(false);
        MonoInstance<CameraUtil>.Instance.MainCamera.gameObject.SetActive(false);
        Main.UIManager.SetActiveMainUIPanel(false);
        Main.ClockManager.IsTimeStop = true;
        EventDelegate.Add(skipButton.onClick, () => { Time.timeScale = 2; });
    }

    public void ShowCredit()
    {
        credit.SetActive(true);
        tweenAlpha.PlayForward();
        var childList = table.GetChildList();
        // Moving the table to the negated y of its last child brings that entry up to the table's
        // starting height. For example, a last child at y = -1500 makes the table end at y = 1500.
        var destinateMoveY = childList.Last().localPosition.y;
        table.transform.DOLocalMoveY(-destinateMoveY, creditDuration).SetEase(animationCurve).OnComplete(() => { ExitEndScene(); });
    }

    public void ExitEndScene()
    {
        // The scene change happens waitChangeScene seconds after the scroll completes.
        Observable.Timer(TimeSpan.FromSeconds(waitChangeScene)).Subscribe(_ =>
        {
            Time.timeScale = 1;
            EndQuest("quest_neng_1");
            var playerPod = Main.ItemManager.ItemPod;
            playerPod.ItemBeanDict["key_item_trash_neng"].Amount = 0;
            playerPod.ItemBeanDict["key_item_seatrash_neng"].Amount = 0;
            playerPod.ItemBeanDict["key_item_peter_neng"].Amount = 0;
            playerPod.ItemBeanDict["key_item_tree_neng"].Amount = 0;
            Main.NavigationManager.SaveScene = SceneType.PlayerBedRoom;
            Main.SaveManager.Save();
            Main.JallalixSoundManager.StopAllMusic();
            Main.NavigationManager.LoadSceneFromActiveSceneController(SceneType.Login);
        });
    }

    /// <summary>
    /// Marks the quest successful and detaches it from its NPC. It then refreshes both the quest
    /// log tracker and the dialogue system's tracker so that neither shows the quest. It throws if
    /// the name is not in the dictionary.
    /// </summary>
    private void EndQuest(string questName)
    {
        var questBean = Main.QuestManager.QuestPod.QuestBeanDict[questName];
        questBean.QuestState = PixelCrushers.DialogueSystem.QuestState.Success;
        questBean.NpcBean.CurrentQuestName = string.Empty;
        questBean.NpcBean.HasQuest = false;
        Main.UIManager.questLogController.UpdateTracker();
        var questTracker = Main.DialogueSystemController.GetComponent<PixelCrushers.DialogueSystem.NGUI.NGUIQuestTracker>();
        questTracker.UpdateTracker();
    }
}
