using UniRx;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Drives one car from startPoint to endPoint on the NavMesh after a random delay. On arrival it
/// hands the same pair of points back to CarManager.
/// </summary>
public class CarController : MonoBehaviour {

    public BusStopController busStopController;

    [SerializeField]
    private float speed;

    // Khoảng cách để bắt đầu chạy chậm dần
    [SerializeField]
    private float distanceToSlow;

    [SerializeField, Range(1, 10)]
    private float minDelayTime;

    [SerializeField, Range(1, 30)]
    private float maxDelayTime;

    [SerializeField]
    public GameObject mesh;

    [SerializeField]
    private BoxCollider carCollider;

    [SerializeField]
    private Transform startPoint;

    [SerializeField]
    private Transform endPoint;

    private NavMeshAgent agent;
    private Animator animator;
    private CompositeDisposable timerDisposable = new CompositeDisposable();

    // Start is called before the first frame update
    private void Start() {
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        // Agent, collider and mesh stay off until the StartMove timer fires. Update therefore
        // skips every frame before then.
        SetEnabled(false);
    }

    /// <summary>
    /// Khởi tạo vị trí di chuyển
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    public void Init(Transform start, Transform end) {
        startPoint = start;
        endPoint = end;
        // Each call registers the car in carActive and subscribes one more OnCallBus handler.
        Main.CarManager.carActive.Add( this);
        busStopController = FindObjectOfType(typeof(BusStopController)) as BusStopController;
        if ( busStopController != null) {
            busStopController.OnCallBus += () => { DestroyCar(); };
        }
        StartMove();
    }

    // Update is called once per frame
    private void Update() {
        // The agent is off during the start delay and after StopMove or DestroyCar, so no steering
        // or slowing runs then.
        if (!agent.enabled) {
            return;
        }
        if (endPoint == null) {
            SetEnabled(false);
            return;
        }
        CheckDestination();
        animator.SetFloat("Speed", agent.desiredVelocity.magnitude);
        // The car stops while still up to 5 units beyond the agent's own stopping distance from
        // endPoint.
        if (Vector3.Distance(endPoint.position, transform.position) <= agent.stoppingDistance + 5f) {
            StopMove();
        }
    }

    /// <summary>
    /// Chạy chậm dần khi đến gần điểm đích
    /// </summary>
    public void CheckDestination() {
        // The distance is measured to agent.destination. Example: distanceToSlow 20, distance 10,
        // speed 8 gives agent.speed 4. distanceToSlow must be above zero.
        float distanceToEndPoint = Vector3.Distance(agent.destination, transform.position);
        if (distanceToEndPoint <= distanceToSlow) {
            agent.speed = (distanceToEndPoint / distanceToSlow) * speed;
        } else {
            agent.speed = speed;
        }
    }

    /// <summary>
    /// Dừng lại khi đến điểm đích
    /// </summary>
    public void StopMove() {
        SetEnabled(false);
        // Clear disposes a pending start timer so it cannot re-enable the car later.
        timerDisposable.Clear();
        Main.CarManager.carActive.Remove( this);
        // The points are cleared before they are handed on, since the free car taken may be this one.
        var start = startPoint;
        var end = endPoint;
        startPoint = endPoint = null;
        Main.CarManager.GetCar(start, end);
    }

    public void DestroyCar() {
        // Parks the car far from the play area as well as hiding it.
        transform.position = Vector3.one * 9999f;
        SetEnabled(false);
        timerDisposable.Clear();
        startPoint = endPoint = null;
    }

    private void SetEnabled(bool isEnabled) {
        agent.enabled = isEnabled;
        carCollider.enabled = isEnabled;
        mesh.SetActive(isEnabled);
    }

    /// <summary>
    /// Bắt đầu di chuyển
    /// </summary>
    public void StartMove() {
        transform.position = startPoint.position;
        float delay = Random.Range(minDelayTime, maxDelayTime);
        Observable.Timer(System.TimeSpan.FromSeconds(delay))
                    .Subscribe(_ => {
                        // The points may already have been cleared by DestroyCar or StopMove when
                        // the delay ends.
                        if (endPoint == null) {
                            DestroyCar();
                            return;
                        }
                        SetEnabled(true);
                        agent.SetDestination(endPoint.position);
                        transform.rotation = startPoint.rotation;
                    })
                    .AddTo(timerDisposable);
    }
}
