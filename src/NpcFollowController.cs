/*
 * Makes an NPC follow a target GameObject on the NavMesh. StartFollow sets the target. Each frame,
 * Update steers the agent toward a point offset from the midpoint between NPC and target, turns
 * the NPC to face the target, and drives the animator from the agent's desired speed. The agent is
 * created in Awake, and from Start on its speed tracks the character manager's movement speed.
 */
using UnityEngine;
using UnityEngine.AI;
using UniRx;

public class NpcFollowController : MonoBehaviour
{
    public Animator animator;
    public NavMeshAgent agent;
    public GameObject targetToChase;
    public float turnSmoothing = 15f;
    public Vector3 destinationPosition;
    public float stoppingDistance = 1f;

    public ReactiveProperty<float> Speed { get; private set; }

    private void Awake()
    {
        // Created here rather than fetched, so Start configures this added agent.
        agent = gameObject.AddComponent<NavMeshAgent>();
    }

    private void Start()
    {
        animator = GetComponentInChildren<Animator>();
        agent.stoppingDistance = stoppingDistance;
        // Facing is handled by LookToTarget instead of the agent.
        agent.updateRotation = false;
        agent.acceleration = 200;
        // Speed is a local reactive copy of the manager's movement speed, so later changes to it
        // keep reaching agent.speed until this object is destroyed, which releases the copy too.
        Speed = Main.CharacterManager.MovementSpeed.ToReactiveProperty().AddTo(this);
        Speed.Subscribe(speed => { agent.speed = speed; }).AddTo(this);
    }

    private void Update()
    {
        if (targetToChase)
        {
            MoveToTarget();
            LookToTarget();

            // Speed(Animator Param)
            var speed = agent.desiredVelocity.magnitude;
            animator.SetFloat("Speed", speed);
            // Playback never drops below normal speed and scales up past a desired speed of 2; for
            // example, speed 6 plays at 3x.
            animator.speed = Mathf.Max(1f, speed / 2);
        }
    }

    public void StartFollow(GameObject subscriber)
    {
        var name = GetComponent<NpcController>().NpcBean.Name;
        var isActiveAnimal = name == "dog" ? true : false;
        // Only the dog keeps its collider enabled while following.
        GetComponent<Collider>().enabled = isActiveAnimal;
        // A ghost gets a small agent radius.
        if (name == "ghost" && agent != null) agent.radius = 0.1f;
        targetToChase = subscriber;
    }

    private void MoveToTarget()
    {
        var targetPosition = targetToChase.transform.position;
        // The destination is the midpoint plus 0.2 times the cross of the target-to-NPC direction
        // with world right. For example, with the NPC at (0,0,4) and the target at the origin, the
        // direction is (0,0,1), the cross is (0,1,0), and the destination is (0,0.2,2).
        var normalized = (agent.transform.position - targetPosition).normalized;
        var onSidePosition = Vector3.Cross(normalized, Vector3.right);
        var middlePosition = (agent.transform.position + targetPosition) / 2;
        destinationPosition = middlePosition + onSidePosition * 0.2f;
        agent.SetDestination(destinationPosition);
    }

    private void LookToTarget()
    {
        transform.LookAt(targetToChase.transform);
    }

}
