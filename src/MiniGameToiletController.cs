/*
 * Runs the toilet-cleaning mini-game. Start links time-up to game over, the ready-set-go signal to
 * SpawnWaves and the tutorial hooks, and refreshes the time bar every five frames. Init hooks the
 * tool toggles to ToolType, which dirt spots read to choose what a drag does. SpawnWaves starts
 * the countdown and places dirtyCount random dirt prefabs at random points on zone meshes. Each
 * cleaned spot calls AddScore; the last one, like time running out, sets IsGameOver, which stops
 * the clock, works out stars and rewards, and opens the result panel.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Random = UnityEngine.Random;

public class MiniGameToiletController : IndoorMiniGameSceneInstance<MiniGameToiletController>
{
    [SerializeField]
    private MiniGameTimeController miniGameTimeController;
    [SerializeField]
    private MiniGameReadySetGo miniGameReadySetGo;
    [SerializeField]
    private MinigameRayCastBehaviour minigameRayCastBehaviour;

    [Space]
    [Header("Result")]
    [SerializeField]
    private MiniGameResultPanelController miniGameResultPanelController;

    [SerializeField]
    private UILabel resultLabel;
    
    [Space]
    [Header("Game UI")]
    [SerializeField]
    private MiniGameBarView miniGameBarView;

    [SerializeField]
    private UIToggle liquidCleaner;
    
    [SerializeField]
    private UIToggle toiletBrush;
    
    [SerializeField]
    [Space]
    [Header("Dirty")]
    private int dirtyCount;
    
    [SerializeField]
    private List<MeshFilter> gameZoneList;
    
    [SerializeField]
    private List<GameObject> dirtyList;

    [SerializeField]
    private GameObject dirtyParent;

    [SerializeField]
    private MiniGameToiletToolView toolView;
    
    private bool isGameOver = false;
    private int score = 0;
    private MiniGameToiletToolType toolType;
    
    public MiniGameToiletToolType ToolType
    {
        get => toolType;
        // Setting through here keeps the shown tool model in step with the value the drag handlers
        // read.
        set
        {
            toolType = value;
            toolView.SetToolToShow(toolType);
        }
    }

    public bool IsGameOver
    {
        get => isGameOver;
        // Only setting true does more than store the flag, and each such set runs the whole result
        // sequence.
        set
        {
            isGameOver = value;
            if (isGameOver)
            {
                miniGameTimeController.StopCountDownTime();
            
                MiniGameToiletStarResultCalculator miniGameToiletStarResultCalculator = new MiniGameToiletStarResultCalculator();
                int receivedStar = miniGameToiletStarResultCalculator.CalculateStar(miniGameTimeController.RemainingTime);
                SetFriendPointReceivedFromStar(receivedStar);
                
                List<ItemTradeBean> listItemReceive = GetListItemReceive();
                UpdateItemReceive(listItemReceive);
                
                miniGameResultPanelController.Open(true, receivedStar, listItemReceive);
                resultLabel.text = miniGameTimeController.CurrentTimeBoxText;
            }
        }
    }

    

    protected override void Start()
    {
        base.Start();
        miniGameTimeController.OnTimeUp += () => IsGameOver = true;
        
        miniGameReadySetGo.OnGo += SpawnWaves;

        doBeforeTutorial += () => { miniGameReadySetGo.StopReadySetGo(); };
        doAfterTutorial += () => { miniGameReadySetGo.PlayReadySetGo(); };


        Observable.IntervalFrame(5).Subscribe(_ =>
        {
            // Fraction of time left, e.g. 30 of 60 gives 0.5; AddTo(this) ends the subscription
            // along with this object.
            miniGameBarView.BarValue = miniGameTimeController.RemainingTime / miniGameTimeController.TimeMaximum;
        }).AddTo(this);
    }

    public override void Init()
    {
        base.Init();
        EventDelegate.Add(toiletBrush.onChange, SetToiletBrush);
        EventDelegate.Add(liquidCleaner.onChange, SetLiquidCleaner);
        
        // Starts on the cleaner, since brushing has no effect until a spot has been wetted.
        ToolType = MiniGameToiletToolType.LiquidCleaner;
    }
    
    public void SpawnWaves()
    {
        miniGameTimeController.StartCountDownTime();

        // AddScore ends the game when the count of cleaned spots reaches dirtyCount, so the number
        // spawned here sets the target.
        for (int i = 0; i < dirtyCount; i++)
        {
            GameObject dirty = dirtyList[Random.Range(0, dirtyList.Count)];
            MeshFilter gameZone = gameZoneList[Random.Range(0, gameZoneList.Count)];


            Mesh mesh = gameZone.mesh;
            Vector3 randomPointOnMesh = GetRandomPointOnMesh(mesh);

            Quaternion quaternion = gameZone.gameObject.transform.rotation;
             
        
            // The spot becomes a child of the zone's parent and takes the zone's world rotation.
            // The sampled point, in the zone mesh's own coordinates, becomes its local position.
            GameObject dirtyObject = GameObjectUtil.Instance.AddChild(gameZone.gameObject.transform.parent.gameObject, dirty);
            dirtyObject.transform.localPosition = randomPointOnMesh;
            dirtyObject.transform.rotation = quaternion;

            float scale = Random.Range(0.9f, 1.7f);
            dirtyObject.transform.localScale = new Vector3(scale, scale, 1);
        }
    }

    /// <summary>
    /// Picks a triangle with chance in proportion to its area, then picks a uniform point inside
    /// it. For example, areas [2, 6] give cumulatives [2, 8], and a sample of 5 passes 2 but not 8,
    /// so triangle 1 is chosen, as it is three times in four.
    /// </summary>
    private Vector3 GetRandomPointOnMesh(Mesh mesh)
    {
        // mesh.triangles: Based index of verts
        float[] sizes = GetTriSizes(mesh.triangles, mesh.vertices);

        // Cumulative sizes for each triangle
        float[] cumulatives = new float[sizes.Length];
        float total = 0f;
        for (int i = 0; i < sizes.Length; i++)
        {
            total += sizes[i];
            cumulatives[i] = total;
        }

        // Getting the random sample point
        float randomsample = Random.value * total;
        int triIndex = -1;
        for (int i = 0; i < sizes.Length; i++)
        {
            // Searching in cumulatives
            if (randomsample <= cumulatives[i])
            {
                triIndex = i;
                break;
            }
        }

        // The sample never exceeds the last cumulative, which equals total, so this is reached
        // only for a mesh with no triangles.
        if (triIndex == -1)
        {
            Debug.LogError("triIndex should never be -1");
        }

        // Getting the vertices of the triangle (v0, v1 and v2)
        int i2 = triIndex * 3;
        Vector3 vertex0 = mesh.vertices[mesh.triangles[i2 + 0]];
        Vector3 vertex1 = mesh.vertices[mesh.triangles[i2 + 1]];
        Vector3 vertex2 = mesh.vertices[mesh.triangles[i2 + 2]];

        // Getting r1 and r2 clamped between 0 and 1
        float r1 = Random.value;
        float r2 = Random.value;
        // A pair that falls outside the triangle is reflected back in, so r1 0.7 and r2 0.6 become
        // 0.3 and 0.4, which keeps the point uniform.
        if (r1 + r2 >= 1)
        {
            r1 = 1 - r1;
            r2 = 1 - r2;
        }

        // Calculating the random point
        Vector3 randomPoint = vertex0 + (r1 * (vertex1 - vertex0)) + (r2 * (vertex2 - vertex0));

        return randomPoint;
    }

    private float[] GetTriSizes(int[] tris, Vector3[] verts)
    {
        int triCount = tris.Length / 3;
        float[] sizes = new float[triCount];
        for (int i = 0; i < triCount; i++)
        {
            // Half the length of the cross product is the triangle's area: edges (2,0,0) and
            // (0,3,0) give 6, so the area is 3.
            sizes[i] = .5f * Vector3.Cross(verts[tris[i * 3 + 1]] - verts[tris[i * 3]], verts[tris[i * 3 + 2]] - verts[tris[i * 3]]).magnitude;
        }  
        return sizes;
    }
    
    public void AddScore()
    {
        // The pre-increment counts this spot first, so with dirtyCount 5 the fifth call sets true
        // and the earlier calls set false.
        IsGameOver = ++score == dirtyCount;
    }
    
    public void SetToiletBrush()
    {
        ToolType = MiniGameToiletToolType.ToiletBrush;
    }
    
    public void SetLiquidCleaner()
    {
        ToolType = MiniGameToiletToolType.LiquidCleaner;
    }

    /// <summary>
    /// Sets the NGUI toggle itself, so the onChange handler registered in Init is what changes
    /// ToolType.
    /// </summary>
    public void SetToggleBrush()
    {
        toiletBrush.value = true;
    }
    
    public void SetToggleCleaner()
    {
        liquidCleaner.value = true;
    }
}
