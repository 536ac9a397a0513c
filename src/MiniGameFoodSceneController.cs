/*
 * Drives the food-game rounds through foodState. After the ready countdown, each round opens with
 * an Order phase that shows orders for a shrinking time, then a timed Serve phase. A round ends
 * when the pool has been served or time runs out. EndTurn then resets the pool and drop areas,
 * moves the NPC queue on, and either starts the next round or, after maxRound rounds, calls
 * GameOver, which turns the score into stars and opens the result panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGameFoodSceneController : OutdoorMiniGameSceneInstance<MiniGameFoodSceneController>
{
    [SerializeField]
    MiniGameReadySetGo readySetGo;
    [SerializeField]
    MiniGameTimeController timeController;
    [SerializeField]
    MiniGameResultPanelController resultController;
    
    public MiniGameFoodView view;
    int score;

    [SerializeField]
    MiniGameFoodResultCalculator resultCalculator;
    
    public MiniGameModelController modelController;
    public MiniGameNpcMovementQueueController movementController;
    public MiniGameFoodNpcQueueController npcQueueController;
    public MiniGameFoodEventController EventController;
    public MiniGameFoodTypeMapBeanPodComponent foodTypeMapBeanPod;
    [SerializeField]
    List<MiniGameFoodController> foodPool;
    [SerializeField]
    List<MiniGameFoodDropAreaController> dropAreaList;
    [SerializeField]
    float maxMemoryTime;
    [SerializeField]
    float minMemoryTime;
    [SerializeField]
    float maxQueueTime;
    [SerializeField]
    float minQueueTime;
    [SerializeField]
    float reduceMemoryTime;
    [SerializeField]
    float reduceQueueTime;
    float queueTimer;

    [SerializeField]
    AudioClip soundTimeOut;
    [SerializeField]
    AudioClip soundServingTurn;

    [SerializeField]
    int maxRound;
    int round;

    [HideInInspector]
    public int foodPoolIndex = 0;
    /// <summary>
    /// Returns the pool food for the next serve. foodPoolIndex is advanced by CheckSendFood and
    /// reset by EndTurn.
    /// </summary>
    public MiniGameFoodController getFoodPool()
    {
        return foodPool[foodPoolIndex];
    }


    public MiniGameFoodState foodState;

    protected override void Start()
    {
        base.Start();

        movementController.StopAll();

        foodState = MiniGameFoodState.Start;
        readySetGo.OnGo += () => {
            movementController.NextAll();
            MemoryTurn();
            
        };
        timeController.OnTimeUp += () => {
            Main.JallalixSoundManager.PlaySound(soundTimeOut);
            EndTurn();
        };

        view.UpdateScore(score);
        view.SetActivePopupOrder(false);
        view.SetActivePopupServe(false);

        // The countdown starts out showing the unreduced queue time before the first round begins.
        timeController.RemainingTime = queueTimer = maxQueueTime;

        doBeforeTutorial += () => readySetGo.StopReadySetGo();
        doAfterTutorial += () => readySetGo.PlayReadySetGo();
    }

    public void CheckSendFood(int indexCustomer, MiniGameFoodType foodType)
    {
        // The index comes from the drop area and must fall within the group that arrived most
        // recently.
        MiniGameFoodShopNpcCustomerController customer = npcQueueController.currentGroupCustomer[indexCustomer];
        customer.SetActiveBubble(true);
        bool isCorrect = customer.requireFoodType == foodType;
        if (isCorrect)
        {
            customer.CorrectBubble();
            score++;
            view.UpdateScore(score);
        }
        else
        {
            customer.WrongBubble();
        }      

        view.PlayAnimYuiServe();

        // Pre-increment: with 3 pool foods, the third serve makes foodPoolIndex 3 and ends the
        // turn early.
        if (++foodPoolIndex >= foodPool.Count)
        {
            EndTurn();
        }
    }

    void EndTurn()
    {
        view.SetActivePopupServe(false);
        timeController.StopCountDownTime();

        // Every bubble is shown again at turn end, including those of customers who were never
        // served.
        npcQueueController.currentGroupCustomer.ForEach(npc => npc.SetActiveBubble(true));
        foodPoolIndex = 0;

        foodPool.ForEach(x => x.OffMesh());
        dropAreaList.ForEach(x => x.SetCollider(true));
        movementController.NextAll();

        // round counts completed rounds, so with maxRound 3 the third EndTurn calls GameOver.
        if (++round >= maxRound)
        {
            GameOver();
        }
        else
        {
            MemoryTurn();
        }
    }

    public void MemoryTurn()
    {
        foodState = MiniGameFoodState.Order;
        view.SetActivePopupOrder(true);

        // The countdown displays the queue time during the Order phase but starts only in
        // ServeFoodTurn.
        timeController.RemainingTime = maxQueueTime;

        // The memory time shrinks before it is used, clamped at minMemoryTime. With max 5, reduce
        // 1 and min 2, rounds show orders for 4, 3, 2, then 2 seconds.
        maxMemoryTime -= reduceMemoryTime;
        var memoryTimer = Mathf.Max(maxMemoryTime, minMemoryTime);

        StartCoroutine(CountdownMemoryTime(memoryTimer));
    }
    public void ServeFoodTurn()
    {
        Main.JallalixSoundManager.PlaySound(soundServingTurn);

        foodState = MiniGameFoodState.Serve;

        // The serve time shrinks in the same way each round, floored at minQueueTime.
        maxQueueTime -= reduceQueueTime;
        queueTimer = Mathf.Max(maxQueueTime, minQueueTime);

        timeController.RemainingTime = queueTimer;
        timeController.StartCountDownTime();
    }

    public void GameOver()
    {
        movementController.StopAll();
        foodState = MiniGameFoodState.Gameover;

        var listItemReceive = GetListItemReceive();
        UpdateItemReceive(listItemReceive);

        var star = resultCalculator.CalculateResult(score);
        SetFriendPointReceivedFromStar(star);
        resultController.Open(true, star, listItemReceive);
        view.UpdateResultScore(score);
    }

    IEnumerator CountdownMemoryTime(float memoryTimer)
    {
        yield return new WaitForSeconds(memoryTimer);
        view.SetActivePopupOrder(false);

        // Hiding the bubbles leaves the player to serve from memory.
        npcQueueController.currentGroupCustomer.ForEach(npc => npc.SetActiveBubble(false));

        ServeFoodTurn();
        view.SetActivePopupServe(true);
    }
}
