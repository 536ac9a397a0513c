/*
 * Runs the fitness mini-game, in which the player repeats a sequence shown by the trainer. After
 * the ready-set-go, each round the trainer performs a random TrainerType sequence of MIN_ROUND
 * plus the round index moves. The player then repeats it under a MAX_TIME countdown. Player clicks
 * count only while fitnessState is Player. A wrong click, the last correct click or the timer
 * running out hands control back to the trainer, and the game ends once round reaches maxRound.
 * correctCount adds up correct clicks over all rounds, feeds the score bar and picks the stars;
 * comboCount returns to 0 on every miss.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MiniGameFitnessSceneController : IndoorMiniGameSceneInstance<MiniGameFitnessSceneController>
{
    private const int MIN_ROUND = 2;
    private const float MAX_TIME = 10f;

    [SerializeField]
    public FitnessState fitnessState;
    [SerializeField]
    private TrainerController trainerController;
    [SerializeField]
    private MiniGameFitnessView fitnessView;
    [SerializeField]
    private MiniGameFitnessResultCalculator resultCalculator;
    [SerializeField]
    private MiniGameReadySetGo miniGameReadySetGo;
    [SerializeField]
    private MiniGameTimeController timeController;
    [SerializeField]
    private int maxRound;

    [SerializeField]
    private AudioClip audioCorrect;
    [SerializeField]
    private AudioClip audioWrong;
    [SerializeField]
    private AudioClip audioPlayerTurn;

    private int round;
    private int randomCount;
    private int comboCount;
    private int correctCount;

    private Queue<TrainerType> trainerRandomQueue;

    private int clickCount;

    protected override void Start()
    {
        base.Start();
        UpdateView();

        miniGameReadySetGo.OnGo += ChangeToTrainerState;
        timeController.OnTimeUp += () =>
        {
            // Like a wrong click, the miss breaks the combo.
            comboCount = 0;
            UpdateView();
            // The time-up path plays the wrong sound and returns to the trainer like a miss, but
            // it does not count a move or stop the timer.
            Main.JallalixSoundManager.PlaySound(audioWrong);
            ChangeToTrainerState();
        };
        // The tutorial pauses the ready-set-go sequence and restarts it afterwards, so
        // ChangeToTrainerState only fires once the tutorial is done.
        doBeforeTutorial += () =>
        {
            miniGameReadySetGo.StopReadySetGo();
        };
        doAfterTutorial += () =>
        {
            miniGameReadySetGo.PlayReadySetGo();
        };
    }

    private void Update()
    {
        // In debug mode the S key ends the game at once.
        if (Main.DebugManager.IsDebug && Input.GetKeyDown(KeyCode.S))
        {
            ChangeToGameoverState();
        }
    }

    public void TrainerPlay()
    {
        // Post-increment: the first call builds a 2-move list and leaves round at 1. With a
        // maxRound of 3 the lengths are 2, 3 and 4, and then the game is over.
        var trainerTypeList = RandomList(round++);
        // TrainerAction's coroutine waits before the first move, so the queue assigned on the next
        // line exists before ChangeToPlayerState can enable clicks.
        trainerController.TrainerAction(trainerTypeList, ChangeToPlayerState);
        trainerRandomQueue = new Queue<TrainerType>(trainerTypeList);
        // The concatenated sequence is used only for the debug log.
        var sequence = trainerTypeList.Aggregate(string.Empty,
            (sum, x) => sum + x + string.Empty);
        Debug.Log(sequence);
    }

    public List<TrainerType> RandomList(int round)
    {
        // randomCount is kept so that ChangeToPlayerState can show the same number of empty
        // history slots.
        randomCount = MIN_ROUND + round;
        return Enumerable.Range(0, randomCount)
            .Select(i => { return EnumUtil.GetRandom<TrainerType>(); }).ToList();
    }

    public void ClickLeftRight(TrainerType trainerType)
    {
        if (fitnessState == FitnessState.Player)
        {
            fitnessView.OffYourTurn();
            CheckCorrect(trainerType);
        }
    }

    public void UpdateView()
    {
        fitnessView.UpdateScore(correctCount);
        fitnessView.UpdateCombo(comboCount);
    }

    public void CheckCorrect(TrainerType playerClickTrainerType)
    {
        // clickCount picks the history slot for this click; ChangeToTrainerState resets it to 0
        // for each new round.
        fitnessView.UpdateActionHistory(clickCount, playerClickTrainerType);
        clickCount++;

        // Each click is compared with the trainer's move at the same position in the sequence.
        TrainerType trainerClickTrainerType = trainerRandomQueue.Dequeue();

        var isCorrect = playerClickTrainerType == trainerClickTrainerType;
        var isLastMove = trainerRandomQueue.IsNullOrEmpty();

        var result = MiniGameFitnessResultType.Good;
        if (isCorrect)
        {
            // Perfect is given only for a correct final move; earlier correct moves get Good.
            result = isLastMove ? MiniGameFitnessResultType.Perfect : MiniGameFitnessResultType.Good;
            comboCount++;
            correctCount++;

            Main.JallalixSoundManager.PlaySound(audioCorrect);
        }
        else
        {
            comboCount = 0;
            result = MiniGameFitnessResultType.Miss;
            Main.JallalixSoundManager.PlaySound(audioWrong);
        }

        fitnessView.SpawnPartical(result);
        UpdateView();

        // A single wrong click ends the player's turn early, so the remaining moves are not
        // played.
        if (!isCorrect || isLastMove)
        {
            timeController.StopCountDownTime();
            ChangeToTrainerState();
        }
    }

    public void ChangeToPlayerState()
    {
        fitnessView.SetActionHistory(randomCount);
        // fitnessState becomes Player only after the half-second delay, so clicks during the delay
        // are ignored.
        MonoInstance<CoroutineUtil>.Instance.Wait(.5f, (x) =>
         {
             Main.JallalixSoundManager.PlaySound(audioPlayerTurn);
             fitnessView.SpotLightCustomer();
             fitnessView.ShowNotiYourTurn();
             fitnessState = FitnessState.Player;
             timeController.RemainingTime = MAX_TIME;
             timeController.StartCountDownTime();
         });
    }

    public void ChangeToTrainerState()
    {
        clickCount = 0;
        // The spotlight switch is delayed, so it also runs when this call ends the game.
        MonoInstance<CoroutineUtil>.Instance.Wait(.5f, (x) =>
         {
             fitnessView.SpotLightTrainer();
             fitnessView.OffNotiYourTurn();
         });

        // round has already been incremented by TrainerPlay, so it counts the rounds that have
        // been started.
        if (round == maxRound)
        {
            ChangeToGameoverState();
            return;
        }
        fitnessState = FitnessState.Trainer;
        TrainerPlay();
    }

    public void ChangeToGameoverState()
    {
        round = 0;
        fitnessState = FitnessState.Gameover;
        StartCoroutine(WaitGameover());
    }

    private IEnumerator WaitGameover()
    {
        timeController.StopCountDownTime();
        yield return new WaitForSeconds(2f);
        // Example: 9 correct clicks in total reach the 7 threshold but not 18, which gives 2
        // stars.
        var star = resultCalculator.CalculateResult(correctCount);
        SetFriendPointReceivedFromStar(star);
        var itemReceiveList = GetListItemReceive();
        fitnessView.ShowResult(star, correctCount, itemReceiveList);
        UpdateItemReceive(itemReceiveList);
    }
}
