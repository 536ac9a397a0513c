/*
 * Runs the exam-sorting mini game. Papers are instantiated into a pool once, and each round draws
 * a shuffled batch onto the current pack as a stack and tweens the pack into view, enabling swipes
 * when it arrives. Each swipe pops the top paper, scores or costs time depending on whether its
 * type matches the swipe direction, and tweens it onto the correct or wrong pile. Emptying the
 * stack advances the round, and running out of packs or time ends the game and shows stars and
 * score.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UniRx;
using UnityEngine;

public class MiniGameExamSceneController : IndoorMiniGameSceneInstance<MiniGameExamSceneController>
{
    /// <summary>
    /// Vertical gap between stacked papers; stacks and piles offset each paper by this amount times
    /// its index.
    /// </summary>
    private const float PAPER_SPACE = 0.05f;
    private const float PAPER_X_DEGREE = 90f;
    private const float PAPER_RANDOM_Y_DEGREE = 5f;

    [SerializeField]
    private MiniGameReadySetGo readySetGo;

    [SerializeField]
    private MiniGameResultPanelController resultController;

    [SerializeField]
    private MiniGameBarView barScore;

    [SerializeField]
    private UILabel resultScoreLabel;

    [SerializeField]
    private MiniGameTimeController timeController;

    [SerializeField]
    private List<PaperPool> paperPrefabList;

    [SerializeField]
    private List<PackPaper> paperPackList;

    [SerializeField]
    private Transform poolTransform;

    [SerializeField]
    private Transform tweenTransform;

    [SerializeField]
    private Transform correctTransform;

    [SerializeField]
    private Transform wrongTransform;

    [SerializeField]
    private float durationMove;

    [SerializeField]
    private float durationSwipe;

    [SerializeField]
    private AudioClip correctAudio;

    [SerializeField]
    private AudioClip wrongAudio;

    [SerializeField]
    private AudioClip swipeAudio;

    [SerializeField]
    private AudioClip paperAudio;

    private int round;
    private int score;
    private bool canSwipe;
    /// <summary>
    /// Counts of papers already placed on each pile, used as the height index of the next one; they
    /// are never reset, so piles keep growing across rounds.
    /// </summary>
    private float numCorrect;
    private float numWrong;
    private List<ExamPaperComponent> paperPoolList = new List<ExamPaperComponent>();
    /// <summary>
    /// Papers of the current pack; the last pushed sits highest and is popped first.
    /// </summary>
    private Stack<ExamPaperComponent> paperStack = new Stack<ExamPaperComponent>();

    public int Score
    {
        get => score;
        set
        {
            score = value;
            // The bar fills against 60, the 3-star threshold.
            barScore.BarValue = (float)score / 60f;
        }
    }

    protected override void Start()
    {
        base.Start();
        round = 0;
        SetUpPool();
        readySetGo.OnGo += () => {
            timeController.StartCountDownTime();
            SetUpAndMovePackPaper();
        };
        timeController.OnTimeUp += () => {
            GameOver();
        };

        doBeforeTutorial += () => {
            readySetGo.StopReadySetGo();
        };
        doAfterTutorial += () => {
            readySetGo.PlayReadySetGo();
        };

        // Swipes stay blocked until the first pack finishes moving in.
        canSwipe = false;
    }

    public void SetUpPool()
    {
        paperPrefabList.ForEach(paperPool => {
            for (int i = 0; i < paperPool.numInPool; i++)
            {
                Quaternion rotation = Quaternion.Euler(PAPER_X_DEGREE, UnityEngine.Random.Range(-PAPER_RANDOM_Y_DEGREE, PAPER_RANDOM_Y_DEGREE), 0);
                ExamPaperComponent examPaperComponent = Instantiate(paperPool.paperComponent, poolTransform.position, rotation);
                examPaperComponent.transform.parent = poolTransform;
                paperPoolList.Add(examPaperComponent);
            }
        });
    }

    public void SetUpAndMovePackPaper()
    {
        // Each PackPaper entry is one round, and once all are used the game ends even if time
        // remains.
        if (round >= paperPackList.Count)
        {
            GameOver();
            return;
        }

        // Blocks swipes while the new pack is moving.
        canSwipe = false;
        PackPaper currentPack = paperPackList[round];
        paperPoolList = paperPoolList.Shuffle();
        // ToList copies the selection first, so removing papers from paperPoolList inside the loop
        // is allowed. Taken papers never return to the pool, and a pack asking for more papers
        // than remain gets fewer.
        paperPoolList.Take(currentPack.numInPack)
            .ToList()
            .ForEach(paper => {
                paperPoolList.Remove(paper);
                paperStack.Push(paper);
                paper.transform.parent = currentPack.packPaper;
                // Uses the stack count after the push, so the first paper sits one gap above the
                // pack; three papers sit at heights 0.05, 0.10 and 0.15.
                paper.transform.position = currentPack.packPaper.position + new Vector3(0, PAPER_SPACE * paperStack.Count, 0);
            });

        // Swipes are enabled only when the move completes, together with the paper sound.
        currentPack.packPaper.DOMove(tweenTransform.position, durationMove)
            .OnComplete(() => {
                Main.JallalixSoundManager.PlaySound(paperAudio);
                canSwipe = true;
            });
    }

    public void Swipe(ExamType typeCheck)
    {
        // Ignores swipes while a pack is moving, after game over, or when no paper is left.
        if (!canSwipe || paperStack.IsNullOrEmpty()) return;

        ExamPaperComponent currentPaper = paperStack.Pop();
        Main.JallalixSoundManager.PlaySound(swipeAudio);
        if (currentPaper.type == typeCheck)
        {
            Score += 1;
            Main.JallalixSoundManager.PlaySound(correctAudio);
        }
        else
        {
            // A mismatch takes 8 seconds off the clock instead of scoring.
            timeController.RemainingTime -= 8;
            Main.JallalixSoundManager.PlaySound(wrongAudio);
        }

        Vector3 positionTarget;
        bool checkReset;
        // The pile is chosen by swipe direction, not by whether the answer was right.
        if (typeCheck == ExamType.Correct) {
            positionTarget = correctTransform.position + new Vector3(0, PAPER_SPACE * numCorrect, 0);
            numCorrect++;
            // True when this pile's count now exceeds the papers left; for example, the last paper
            // of a pack leaves 0 in the stack, so any pile count of 1 or more triggers it, and the
            // paper jumps to x 0 at the target's height and depth before tweening.
            checkReset = numCorrect > paperStack.Count;
        }
        else {
            positionTarget = wrongTransform.position + new Vector3(0, PAPER_SPACE * numWrong, 0);
            numWrong++;
            checkReset = numWrong > paperStack.Count;
        }
        if (checkReset) {
            currentPaper.transform.position = new Vector3(0, positionTarget.y, positionTarget.z);
        }

        currentPaper.transform.DOMove(positionTarget, durationSwipe)
            .SetEase(Ease.OutQuart);

        // An empty stack ends the round and loads the next pack at once, or ends the game if none
        // remain.
        if (paperStack.IsNullOrEmpty())
        {
            round++;
            SetUpAndMovePackPaper();
        }
    }

    private void GameOver()
    {
        // Stops the countdown explicitly, since this path is also reached when the packs run out
        // before the time does.
        this.timeController.StopCountDownTime();
        canSwipe = false;
        var listItemReceive = GetListItemReceive();
        UpdateItemReceive(listItemReceive);
        var resultCalculator = new MiniGameExamResultCalculator();
        var star = resultCalculator.CalculateResult(score);
        
        SetFriendPointReceivedFromStar(star);
        
        resultController.Open(true, star, listItemReceive);
        resultScoreLabel.text = score.ToString();
    }
}

/// <summary>
/// Inspector entry naming a paper prefab to pool and how many copies to create.
/// </summary>
[System.Serializable]
public class PaperPool
{
    public ExamPaperComponent paperComponent;
    public int numInPool;
}

/// <summary>
/// Inspector entry for one round: the transform the stack is built on and moved with, and how many
/// papers it takes.
/// </summary>
[System.Serializable]
public class PackPaper
{
    public Transform packPaper;
    public int numInPack;
}
