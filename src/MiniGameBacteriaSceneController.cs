/*
 * Runs the bacteria mini game. At start it builds a shuffled, inactive pool of bacterium
 * instances, and the ready-set-go signal starts the countdown and a spawn loop that reschedules
 * itself. Each spawn places a random pooled bacterium at a random point in a box that a sphere
 * cast finds free of other bacteria, then shortens the wait before the next spawn, down to a
 * floor. Bacteria return themselves to the pool and add to Score. When the clock runs out, all
 * spawn and bacterium timers are cleared and the stars and score are shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class MiniGameBacteriaSceneController : OutdoorMiniGameSceneInstance<MiniGameBacteriaSceneController>
{
    /// <summary>
    /// Length of the downward sphere cast, which starts 2 units above the candidate point.
    /// </summary>
    private const int MAX_SPAWN_SPHERE_CAST_DISTANCE = 5;

    [SerializeField]
    private MiniGameReadySetGo readySetGo;

    [SerializeField]
    private MiniGameResultPanelController resultController;

    [SerializeField]
    private MiniGameBarView barScore;

    [SerializeField]
    private UILabel resultScoreLabel;

    public MiniGameTimeController timeController;

    [SerializeField]
    private float maxTimeSpawn;

    [SerializeField]
    private float minTimeSpawn;

    [SerializeField]
    private float timeSpawnReduce;

    [SerializeField]
    private List<BacteriaController> bacteriaPrefabList;

    [SerializeField]
    private int poolReservePerPrefab;

    [SerializeField]
    private Transform poolTransform;

    /// <summary>
    /// Public because bacteria remove themselves on spawn and add themselves back after dying; it
    /// holds only instances not currently in play.
    /// </summary>
    public List<BacteriaController> bacteriaPool;

    private int score;
    /// <summary>
    /// Shared by the spawn loop and every live bacterium's timers so that Gameover can stop them
    /// all with one Clear.
    /// </summary>
    private CompositeDisposable timerDisposeable = new CompositeDisposable();

    [SerializeField]
    private Vector3 center;
    [SerializeField]
    private float sizeX;
    [SerializeField]
    private float sizeZ;

    public int Score
    {
        get => score;
        set
        {
            score = value;
            // The bar fills relative to 90, the 3-star threshold, so a score of 45 shows half.
            barScore.BarValue = (float)score / 90f;
        }
    }

    protected override void Start()
    {
        base.Start();
        SetUpPool();
        readySetGo.OnGo += () => {
            timeController.StartCountDownTime();
            Spawn();
        };
        timeController.OnTimeUp += () => {
            Gameover();
        };

        doBeforeTutorial += () => {
            readySetGo.StopReadySetGo();
        };
        doAfterTutorial += () => {
            readySetGo.PlayReadySetGo();
        };
    }

    private void Spawn()
    {
        // An empty pool ends the spawn loop, because no further spawn is scheduled from this call.
        if (bacteriaPool.Count == 0) return;
        BacteriaController bc = bacteriaPool[UnityEngine.Random.Range(0, bacteriaPool.Count)];
        bc.transform.position = SpawnPosition(bc.Radius);
        bc.Spawn(timerDisposeable);
        // Shrinks the stored interval on each spawn; with max 2, reduce 0.1 and min 0.5 the waits
        // are 1.9, 1.8 and so on down to 0.5. The upper bound is the current value, so the
        // interval never grows.
        maxTimeSpawn = Mathf.Clamp(maxTimeSpawn - timeSpawnReduce, minTimeSpawn, maxTimeSpawn);
        Observable.Timer(System.TimeSpan.FromSeconds(maxTimeSpawn))
            .Subscribe(_ => {
                Spawn();
            })
            .AddTo(timerDisposeable);
    }

    private void Gameover()
    {
        // Clear disposes the pending spawn and bacterium timers but leaves the composite usable.
        this.timerDisposeable.Clear();
        var listItemReceive = GetListItemReceive();
        UpdateItemReceive(listItemReceive);
        var resultCalculator = new MiniGameBacteriaResultCalculator();
        var star = resultCalculator.CalculateResult(score);

        SetFriendPointReceivedFromStar(star);

        resultController.Open(true, star, listItemReceive);
        resultScoreLabel.text = score.ToString();
    }

    private void SetUpPool()
    {
        // Instances are created far away so they stay out of view until Spawn positions them.
        Vector3 outScreenPosition = Vector3.one * 9999;

        bacteriaPool = bacteriaPrefabList.Aggregate(new List<BacteriaController>(),
            (list, bacteriaPrefab) => {
                for (int i = 0; i < poolReservePerPrefab; i++)
                {
                    BacteriaController bc = Instantiate(bacteriaPrefab, outScreenPosition, Quaternion.identity);
                    list.Add(bc);
                }
                return list;
            });

        bacteriaPool = bacteriaPool.Shuffle();

        bacteriaPool.ForEach(bacteriaController =>
        {
            bacteriaController.gameObject.SetActive(false);
            bacteriaController.transform.parent = poolTransform;
        });
    }

    private Vector3 SpawnPosition(float radius)
    {
        Vector3 spawnPosition = RandomPointInBox();
        RaycastHit rch;
        // Casts down from 2 units above the point; if the first hit is tagged Bacteria, a new
        // random point is tried recursively until one is not.
        if (Physics.SphereCast(spawnPosition + transform.up * 2, radius, -transform.up, out rch, MAX_SPAWN_SPHERE_CAST_DISTANCE))
        {
            if (rch.transform.CompareTag("Bacteria")) return SpawnPosition(radius);
        }

        return spawnPosition;
    }

    private Vector3 RandomPointInBox()
    {
        // Uniform within the box: with sizeX 10, x spans center.x ± 5, and y stays at center.y.
        float x = UnityEngine.Random.Range(-1f, 1f) * (sizeX / 2f);
        float z = UnityEngine.Random.Range(-1f, 1f) * (sizeZ / 2f);
        return center + new Vector3(x, 0f, z);
    }

    /// <summary>
    /// Editor preview of the spawn box, drawn 1 unit tall.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        Gizmos.DrawCube(center, new Vector3(sizeX, 1, sizeZ));
    }
}
