/*
 * Drives the garbage-sorting round. It first fills a shuffled pool of inactive garbage copies.
 * When the ready-set-go finishes, it starts the countdown, the sliding trough and a coroutine that
 * respawns one pooled garbage per interval. Spawning stops once the time controller flags the
 * last-chance period, and setting IsGameOver turns the correct score into stars, rewards and the
 * result panel. Setting either SpawnCount or CorrectScore refreshes the star bar.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MiniGameGarbageFactorySceneController : IndoorMiniGameSceneInstance<MiniGameGarbageFactorySceneController>
{
    [SerializeField]
    private MiniGameGarbageFactoryTimeController miniGameGarbageFactoryTimeController;

    [SerializeField]
    private MiniGameReadySetGo miniGameReadySetGo;

    [Header("Result")]
    [Space]
    [SerializeField]
    private MiniGameResultPanelController miniGameResultPanelController;

    [SerializeField]
    private UILabel resultLabel;

    [Header("Game UI")]
    [Space]
    [SerializeField]
    private MiniGameBarView miniGameBarView;

    [Header("Trough Control")]
    [Space]
    [SerializeField]
    private float startVelocity;

    [SerializeField]
    private float timePerIncreaseVelocity;

    [SerializeField]
    private float acceleration;

    [SerializeField]
    private TroughController troughController;

    [Header("Garbage")]
    [Space]
    [SerializeField]
    private List<GarbageController> garbageControllerPrefabList;

    [SerializeField]
    private Transform spawnGarbagePointTransform;

    [SerializeField]
    private int poolReservePerPrefab;

    [SerializeField]
    private float timePerEnqueueGarbage;

    private List<GarbageController> garbageControllerPoolList;

    private Queue<GarbageController> garbageControllerPoolQueue;

    /// <summary>
    /// The expected number of spawns in a round, used as the star bar's denominator.
    /// </summary>
    public int SpawnCount
    {
        get { return spawnCount; }
        private set
        {
            spawnCount = value;
            UpdateStarBarView();
        }
    }
    private int spawnCount;


    public int CorrectScore
    {
        get { return correctScore; }
        set
        {
            correctScore = value;
            UpdateStarBarView();
        }
    }
    private int correctScore;

    /// <summary>
    /// Setting this to true computes stars from correctScore, grants friend points and items, and
    /// opens the result panel; setting it to false only stores the flag. TroughController's loop
    /// polls this flag to stop speeding up.
    /// </summary>
    public bool IsGameOver
    {
        get { return isGameOver; }
        set
        {
            isGameOver = value;
            if (isGameOver)
            {
                MiniGameGarbageFactoryStarResultCalculator miniGameGarbageFactoryStarResultCalculator = new MiniGameGarbageFactoryStarResultCalculator();
                int star = miniGameGarbageFactoryStarResultCalculator.CalculateStar(correctScore);
                SetFriendPointReceivedFromStar(star);
                var listItemReceive = GetListItemReceive();
                UpdateItemReceive(listItemReceive);

                miniGameResultPanelController.Open(true, star, listItemReceive);
                resultLabel.text = CorrectScore.ToString();
            }

        }
    }
    private bool isGameOver;


    /// <summary>
    /// Set by the time controller once the spawn window reaches zero, which ends
    /// EnqueueGarbageInterval.
    /// </summary>
    public bool IsDurationLastChancePeriod { get; set; }

    protected override void Start()
    {
        base.Start();
        SetUpPool();
        miniGameReadySetGo.OnGo += RaceStart;
        // For example, a SpawnMaxTime of 50 seconds with one garbage every 2 seconds gives 25
        // expected spawns; the int cast drops any remainder.
        SpawnCount = (int)(miniGameGarbageFactoryTimeController.SpawnMaxTime / timePerEnqueueGarbage);
        // The ready-set-go countdown is stopped while the tutorial runs and replayed after it.
        doBeforeTutorial += () => { miniGameReadySetGo.StopReadySetGo(); };
        doAfterTutorial += () => { miniGameReadySetGo.PlayReadySetGo(); };
    }

    public void UpdateStarBarView()
    {
        // The float cast keeps the ratio fractional: 10 correct out of 25 spawns fills the bar to
        // 0.4.
        miniGameBarView.BarValue = CorrectScore / (float)SpawnCount;
    }

    private void SetUpPool()
    {
        // Copies are created far from the play area, so they stay out of sight before they are
        // deactivated.
        Vector3 outScreenPosition = Vector3.one * 9999;
        // Builds poolReservePerPrefab copies of every prefab into one list; for example, 3 prefabs
        // with 4 each give 12 pooled garbage.
        garbageControllerPoolList = garbageControllerPrefabList.Aggregate(new List<GarbageController>(), (list, garbageControllerPrefab) =>
        {
            for (int amount = 0; amount < poolReservePerPrefab; amount++)
            {
                var garbageController = Instantiate(garbageControllerPrefab, outScreenPosition, Quaternion.identity);
                list.Add(garbageController);
            }
            return list;
        });

        garbageControllerPoolList.ForEach(garbageController =>
        {
            garbageController.SetActive(false);
            garbageController.transform.parent = transform;
        });

        ShufflePoolQueue();
    }

    private void ShufflePoolQueue()
    {
        // Only garbage that is inactive in the hierarchy is queued, so pieces still in play are
        // skipped until they are disabled again.
        var notActiveGarbageControllerPoolList = garbageControllerPoolList.FindAll(garbageController => !garbageController.gameObject.activeInHierarchy);
        var shuffleAvailableList = CollectionUtil.Shuffle(notActiveGarbageControllerPoolList);
        garbageControllerPoolQueue = new Queue<GarbageController>(shuffleAvailableList);
    }

    private void RaceStart()
    {
        miniGameGarbageFactoryTimeController.StartCountDownTime();
        troughController.Slide(startVelocity, timePerIncreaseVelocity, acceleration);
        StartCoroutine(EnqueueGarbageInterval());
    }

    private IEnumerator EnqueueGarbageInterval()
    {
        WaitForSeconds waitForNextEnqueueGarbage = new WaitForSeconds(timePerEnqueueGarbage);
        while (!IsDurationLastChancePeriod)
        {
            // An empty queue is rebuilt from whatever garbage has been deactivated since the last
            // shuffle.
            if (garbageControllerPoolQueue.Count == 0)
                ShufflePoolQueue();

            var garbageController = garbageControllerPoolQueue.Dequeue();
            garbageController.ReSpawn(spawnGarbagePointTransform.position, Random.rotation);
            yield return waitForNextEnqueueGarbage;
        }
    }
}
