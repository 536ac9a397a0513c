/*
 * Runs the flower-shop round. Start wires up the ready countdown, timer and clear button, and
 * OnGameOver turns the count of correct customers into stars and opens the result panel. Picked
 * colors are queued, at most two per mix. The bee carries the head of the queue to the customer
 * flower, and FinishSendColor mixes that color in through the combination controller, sending the
 * bee again while colors remain. isSetFlowerFinish blocks dragging while the bee is busy, and the
 * clear button stays disabled until the queue drains.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameFlowerShopSceneController : MiniGameSceneInstance <MiniGameFlowerShopSceneController> {

    public GameObject barkPanel;

    public MiniGameNpcMovementQueueController movementQueueController;
    public FlowerShopCustomerQueueController npcQueueController;

    [HideInInspector]
    public int countSelectFlower;
    [SerializeField]
    float comboTweenDuration = 1f;
    public Queue<MiniGameFlowerColorType> queueColor = new Queue<MiniGameFlowerColorType>();
    MiniGameFlowerColorMapBean currentFlowerBean;
    public MiniGameFlowerColorMapBean CurrentFlowerBean
    {
        get
        {
            return currentFlowerBean;
        }
        // Setting the bean also pushes its color type and tint onto the customer flower, so the
        // flower's stored type always matches the current bean.
        set{
            currentFlowerBean = value;
            flowerCustomerController.SetColorType(currentFlowerBean.colorType);
            flowerCustomerController.SetColorFlower(currentFlowerBean.color32);
        }
    }

    public MiniGameFlowerShopColorCombinationController colorCombinationController;

    [SerializeField]
    private MiniGameFlowerCustomerController flowerCustomerController; 

    [SerializeField]
    MiniGameFlowerGroupView flowerGroupView;
    [SerializeField]
    MiniGameBarView barView;
    [SerializeField]
    MiniGameResultPanelController resultPanelController;
    [SerializeField]
    MiniGameReadySetGo readySetGo;
    [SerializeField]
    MiniGameFlowerGroupEventController flowerGroupEventController;
    [SerializeField]
    UIButton clearFlowerButton;
    int totalCustomerCorrect;
    [SerializeField]
    UILabel labalScore;
    [SerializeField]
    MiniGameFlowerShopResultCalculator resultCalculator;


    [SerializeField]
    MiniGameBeeController beeController;
    [SerializeField]
    MiniGameTimeController timeController;

    [SerializeField]
    Vector3 comboTweenScale;
    [SerializeField]
    AnimationCurve comboCurve;

    [HideInInspector]
    public bool isGameOver;    
    [HideInInspector]
    public bool isSetFlowerFinish;

    [SerializeField]
    MiniGameFlowerColorType currentColorKeep;

    protected override void Start()
    {
        base.Start();
        // isGameOver stays true through the countdown and tutorial. Only OnStartGame, reached from
        // OnGo, sets it false.
        isGameOver = true;

        barView.BarValue = 0f;
        timeController.OnTimeUp += ()=>OnGameOver();

        // NPCs are held still until the countdown reaches Go, which restarts them and starts the
        // timer.
        movementQueueController.StopAll();
        readySetGo.OnGo += () => {
            movementQueueController.NextAll();
            OnStartGame();
        };
         
        EventDelegate.Add(clearFlowerButton.onClick, ()=>OnClickClearFlower());

        // The tutorial pauses the countdown and replays it afterwards, so the game cannot start
        // under the tutorial.
        doBeforeTutorial += ()=>readySetGo.StopReadySetGo();
        doAfterTutorial += ()=>readySetGo.PlayReadySetGo();
    }

    public void OnStartGame()
    {
        isGameOver = false;
        timeController.StartCountDownTime();
    }

    public void OnGameOver()
    {
        movementQueueController.StopAll();
        npcQueueController.gameObject.SetActive(false);
        // The star count comes from the correct-customer total. For example, 5 correct gives 2
        // stars under the flower-shop rules.
        var star = resultCalculator.CalculateResult(totalCustomerCorrect);
        SetFriendPointReceivedFromStar(star);

        labalScore.text = totalCustomerCorrect.ToString();

        var listItemReceive = GetListItemReceive();
        UpdateItemReceive(listItemReceive);
        resultPanelController.Open(true, star, listItemReceive);
    }

    public void CollectColor(MiniGameFlowerColorType color)
    {
        // A color equal to the flower's current type is ignored. countSelectFlower caps each mix
        // at two picks until ClearFlower resets it.
        if (color != flowerCustomerController.GetColorType() && countSelectFlower < 2)
        {
            clearFlowerButton.isEnabled = false;
            queueColor.Enqueue(color);

            flowerGroupView.LightFlower(color);
            countSelectFlower++;

            // Only the first queued color launches the bee. Later colors are sent by
            // FinishSendColor, so the bee carries one color at a time.
            if (queueColor.Count == 1)
                SetBeeToFlower();
        }
    }

    public void SetBeeToFlower()
    {
        MiniGameFlowerColorType color = queueColor.Peek();

        isSetFlowerFinish = false;
        beeController.MoveToFlowerGroup(color, ()=>SetBeeToCustomerFlower());
    }

    public void SetBeeToCustomerFlower()
    {
        beeController.MoveToCustomerFLower(()=>FinishSendColor());
    }

    public void SetColorCustomerFlower(MiniGameFlowerColorType colorTypeGet)
    {
        // Each delivered color is OR-ed with the type the flower already holds, so two deliveries
        // build up a two-color mix.
        CurrentFlowerBean = colorCombinationController.GetColorMapBean(
            colorTypeGet,
            flowerCustomerController.GetColorType()
            );
    }

    public void FinishSendColor()
    {
        // The head is read before Dequeue, so the color applied is the one the bee just fetched.
        // Setting the flag re-enables dragging.
        isSetFlowerFinish = true;
        SetColorCustomerFlower(queueColor.Peek());
        queueColor.Dequeue();

        if (queueColor.Count >= 1)
            SetBeeToFlower();

        if(queueColor.Count == 0)
            clearFlowerButton.isEnabled = true;
    }

    public void OnClickClearFlower(){
        // Clearing is refused while colors are still queued, because the bee is mid-delivery and
        // FinishSendColor would recolor the flower.
        if (queueColor.IsNullOrEmpty())
            ClearFlower(true);
    }

    public void ScaleClearButton()
    {
        var tweenScale = TweenScale.Begin(clearFlowerButton.gameObject, comboTweenDuration, comboTweenScale);
        tweenScale.from = Vector3.one;
        tweenScale.animationCurve = comboCurve;
    }

    public void ClearFlower(bool isTween)
    {
        // Resetting the counter allows two new picks. The type becomes White at once, while the
        // flower-group lights switch off only when the fade callback fires.
        countSelectFlower = 0;
        flowerCustomerController.SetColorType(MiniGameFlowerColorType.White);
        flowerCustomerController.ClearColorToWhite(isTween, ()=>{
            flowerGroupView.CloseAllLightFlower();
        });
        // Dropping the selected flower component means a half-finished pick does not carry over to
        // the next mix.
        flowerGroupEventController.flowerComponent = null;    
    }

    public void UpdateScore(bool correct)
    {
        if (correct)
            totalCustomerCorrect++;
        
        ClearFlower(false);
        // The bar fills a tenth per correct customer, so 4 correct gives 0.4, and 10 or more fills
        // it.
        barView.BarValue = totalCustomerCorrect / 10f;
    }
}
