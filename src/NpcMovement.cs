/*
 * Walks an NPC between its start position and an optional destination Transform after a delay.
 * Update watches the agent's desired speed. When that speed changes, Update feeds it to the
 * animator; once it reaches zero, origin and destination are swapped and, when isLoop is set, the
 * trip is issued again.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(NavMeshAgent))]
public class NpcMovement : MonoBehaviour
{
    public bool isLoop = false;
    public float delay = 0;
    public Transform destination;

    private Vector3 originPosition;
    private Vector3 destinationPosition;

    private NavMeshAgent agent;
    private Animator animator;

    private float previousVelocity;

    private NavMeshPath path;

    private void Start()
    {
        originPosition = transform.position;
        // Without a destination both points are the start position and no movement begins.
        destinationPosition = destination ? destination.position : originPosition;
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();

        if (destination)
        {
            MoveToDestination();
        }
    }

    private void Update()
    {
        var velocity = agent.desiredVelocity.magnitude;

        // Work happens only when the speed changes, so the animator update and the swap check run
        // on transitions rather than every frame.
        if (System.Math.Abs(previousVelocity - velocity) > Mathf.Epsilon)
        {
            animator.SetFloat("Speed", velocity);
            previousVelocity = velocity;
            UpdateDestination();
        }
    }

    public void MoveToDestination()
    {
        MonoInstance<CoroutineUtil>.Instance.Wait(delay, routine =>
        {
            agent.SetDestination(destinationPosition);
        });
    }

    void UpdateDestination()
    {
        // Swapping on stop means that after arriving at the destination, the next trip heads back
        // to the origin.
        if (Mathf.Abs(previousVelocity) < Mathf.Epsilon)
        {
            var position = destinationPosition;
            destinationPosition = originPosition;
            originPosition = position;

            if (isLoop)
            {
                MoveToDestination();
            }
        }
    }
}
