/*
 * Runs a wandering animal that, when its percent roll succeeds on enable, waits a random 0 to 10
 * seconds, appears at one random warp portal and walks by NavMeshAgent to a different one. On
 * arrival it hides and starts the cycle again. Init, MoveToDestination and RandomMovePosition
 * start each trip. Update drives the animator from the agent's desired speed and, through
 * UpdateDestination, ends the trip with StopMove, which calls Init again. CheckPath holds the
 * agent while its path is incomplete, unless the animal is inside a crossroad trigger.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class AnimalWalkController : MonoBehaviour
{
    enum walkType { walk, run };

    [SerializeField]
    walkType animationWalkType;
    [SerializeField]
    GameObject model;
    [SerializeField]
    NavMeshAgent agent;
    [SerializeField]
    Animator animator;
    [SerializeField]
    float percent;

    float delay;

    List<GameObject> listPortal;

    Transform destination;
    Vector3 originPosition;
    Vector3 destinationPosition;

    float previousVelocity;
    NavMeshPath path;

    public NpcBean npcBean;

    bool onCrossRoad;

    void OnEnable()
    {
        // If the roll fails, the whole object is deactivated and takes no part until it is enabled
        // and rolled again.
        bool isWalk = RandomUtil.RandomPercent(percent);

        if (isWalk)
        {
            // The agent and model stay off during the random delay; RandomMovePosition turns them
            // on once the animal stands at a portal.
            agent.enabled = false;
            model.SetActive(false);
            Init();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void Init()
    {
        delay = Random.Range(0f, 10f);
        MoveToDestination();
    }

    void Update()
    {
        CheckPath();

        float newVelocity = agent.desiredVelocity.magnitude;

        // Work happens only on frames where the desired speed changes. The animator float is named
        // by the enum value, "walk" or "run". Arrival is caught on the frame the speed drops: for
        // example, 3.5 to 0 stores previousVelocity as 0 before UpdateDestination tests it.
        if (System.Math.Abs(previousVelocity - newVelocity) > Mathf.Epsilon)
        {
            animator.SetFloat(animationWalkType.ToString(), newVelocity);
            previousVelocity = newVelocity;

            UpdateDestination();
        }
    }

    void MoveToDestination()
    {
        MonoInstance<CoroutineUtil>.Instance.Wait(delay, routine =>
        {
            RandomMovePosition();
        });
    }

    void UpdateDestination()
    {
        // Being stopped within 2 units of the destination counts as arrival, and StopMove hides
        // the animal and schedules the next random trip.
        if (System.Math.Abs(previousVelocity) < Mathf.Epsilon && Vector3.Distance(destinationPosition, transform.position) <= 2)
        {
            StopMove();
        }
    }

    void CheckPath()
    {
        if (!agent.isOnNavMesh) return;

        // With an incomplete path the agent halts and asks for the path again. Inside a crossroad
        // trigger this branch is skipped, and the agent keeps whatever stopped state it had.
        if (agent.pathStatus != NavMeshPathStatus.PathComplete && !onCrossRoad)
        {
            agent.isStopped = true;
            agent.SetDestination(destinationPosition);
        }
        else if (agent.pathStatus == NavMeshPathStatus.PathComplete)
        {
            agent.isStopped = false;
        }
    }

    void RandomMovePosition()
    {
        WarpPortalManager warpPortalManager = Main.WarpPortalManager;
        // Passing the origin in the except list makes the destination a different portal.
        GameObject origin = warpPortalManager.GetRandomPortalWithoutExceptList(null);
        List<GameObject> exceptList = new List<GameObject>() { origin };
        GameObject destination = warpPortalManager.GetRandomPortalWithoutExceptList(exceptList);

        originPosition = origin.transform.position;
        destinationPosition = destination.transform.position;

        transform.position = originPosition;
        transform.LookAt(destinationPosition);

        agent.enabled = true;
        model.SetActive(true);

        // A portal off the NavMesh drops this trip, and StopMove schedules a fresh one.
        if (!agent.isOnNavMesh)
        {
            StopMove();
            return;
        }
        agent.SetDestination(destinationPosition);
    }

    void StopMove()
    {
        agent.enabled = false;
        model.SetActive(false);
        Init();
    }

    void OnTriggerEnter(Collider other)
    {
        // Entering sets the flag and leaving clears it for any collider whose name contains
        // "CrossRoadController". Overlapping crossroads are not counted, so leaving one clears it.
        onCrossRoad |= CheckIsCrossRoadController(other);
    }

    void OnTriggerExit(Collider other)
    {
        onCrossRoad &= !CheckIsCrossRoadController(other);
    }

    bool CheckIsCrossRoadController(Collider other)
    {
        return other.name.Contains("CrossRoadController");
    }
}
