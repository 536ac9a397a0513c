/*
 * Holds the grocery scene's controllers and runs the round. Awake loads the sprite sheet and hooks
 * the ready-set-go animation around the tutorial, and OnInit holds NPC movement until the Go
 * signal. Go starts the NPCs and the countdown. Time-up freezes input, movement and the queue,
 * then turns the score kept by UpdateScore into stars, rewards and the result panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class GrocerySceneController : IndoorMiniGameSceneInstance<GrocerySceneController>
{
    public GroceryUIController uiCtrl;
    public GroceryEventController eventCtrl;
    public GroceryNpcQueueController npcQueueCtrl;
    public MiniGameNpcMovementQueueController movementManager;
    public MiniGameModelController modelCtrl;
    public MiniGameTimeController timeCtrl;
    public MiniGameBarView scoreSlider;
    public MiniGameResultPanelController miniGameResultPanelController;

    public const int maxScore = 15;
    
    private int currentScore = 0;

    public float miniGameTime = 15f;

    protected override void Awake()
    {
        base.Awake();
        // Negative times become 0; the upper bound is the value itself, so positive times stay
        // unchanged.
        miniGameTime = Mathf.Clamp(miniGameTime, 0, miniGameTime);
        MonoInstance<SpriteSheetManager>.Instance.Init("MiniGameGrocery");
        doBeforeTutorial += () =>
        {
            uiCtrl.readyCtrl.StopReadySetGo();
        };
        
        doAfterTutorial += () =>
        {
            uiCtrl.readyCtrl.PlayReadySetGo();
        };
    }
    
    protected override void OnInit()
    {
        base.OnInit();

        movementManager.StopAll();
        uiCtrl.readyCtrl.OnGo += () =>
        {
            movementManager.NextAll();
            timeCtrl.StartCountDownTime();
            // This handler is added inside OnGo, so each Go signal adds another time-up handler.
            timeCtrl.OnTimeUp += () =>
            {
                StopAll();
                SetResult(currentScore);
            };
        };
    }
    
    #region Handle event delegate
    public void StopAll()
    {
        eventCtrl.enabled = false;
        movementManager.StopAll();
        npcQueueCtrl.gameObject.SetActive(false);
    }
    
    public void SetResult(int score)
    {
        // Stars are read from the result model before friend points and rewards are set, and the
        // panel opens with those same values.
        MiniGameGroceryFactoryResultModel resultModel = GetResultModel(score);
        SetFriendPointReceivedFromStar(resultModel.Star);
        List<ItemTradeBean> listItemReceive = GetListItemReceive();
        UpdateItemReceive(listItemReceive);
        miniGameResultPanelController.Open(resultModel.IsSuccess, resultModel.Star, listItemReceive);
        uiCtrl.scoreLabel.text = score.ToString();
    }
    
    public MiniGameGroceryFactoryResultModel GetResultModel(int score)
    {
        return new MiniGameGroceryFactoryResultModel(score);
    }
    #endregion

    public void UpdateScore()
    {
        currentScore++;
        // For example, 6 points of maxScore's 15 give a 0.4 bar. It can go past 1 when the score is
        // over maxScore.
        scoreSlider.BarValue = (float)currentScore / maxScore;
    }
}
