/*
 * Runs ambient walker NPCs that appear at one random warp portal and walk to another, then hide
 * and report back to the NPC manager. Start hides the object, and Init schedules a walk after a
 * random delay of 0 to 10 seconds. While walking, CheckPath halts the agent when its path is
 * incomplete, unless it is inside a crossroad trigger. Update ends the walk once the agent is
 * still within 0.5 units of the target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class NpcWalkController : MonoBehaviour
{

    [SerializeField]
    private float delay;
    [SerializeField]
    private Transform destination;

    private Vector3 originPosition;
    private Vector3 destinationPosition;

    public NavMeshAgent agent;
    private Animator animator;

    private float previousVelocity;

    private NavMeshPath path;

    private List<GameObject> listPortal;
    public NpcBean npcBean;

    private bool onCrossRoad;

    private void Start()
    {
        // Update runs only while the object is active, so the walker stays idle until
        // RandomMovePosition activates it.
        agent.enabled = false;
        gameObject.SetActive(false);
    }

    public void Init()
    {
        // A fresh delay from 0 to 10 seconds is drawn on each Init.
        delay = Random.Range(0f, 10f);
        animator = GetComponentInChildren<Animator>(true);
        MoveToDestination();
    }

    private void Update()
    {
        CheckPath();

        var velocity = agent.desiredVelocity.magnitude;

        if (Mathf.Abs(previousVelocity - velocity) > Mathf.Epsilon)
        {
            animator.SetFloat("Speed", velocity);
            previousVelocity = velocity;
            UpdateDestination();
        }
    }

    private void MoveToDestination()
    {
        MonoInstance<CoroutineUtil>.Instance.Wait(delay, routine =>
        {
            RandomMovePosition();
        });
    }

    private void UpdateDestination()
    {
        if (Mathf.Abs(previousVelocity) < Mathf.Epsilon && Vector3.Distance(destinationPosition, transform.position) <= 0.5f)
        {
            StopMove();
        }
    }

    private void CheckPath()
    {
        // Path checks are skipped until the agent is on the NavMesh.
        if (!agent.isOnNavMesh) return;
        // An incomplete or invalid path halts the agent and re-requests the route; inside a
        // crossroad trigger the agent keeps moving instead.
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

    private void RandomMovePosition()
    {
        var warpPortalManager = Main.WarpPortalManager;

        var spawnPortal = warpPortalManager.GetRandomPortalWithoutExceptList(null);
        // Passing the spawn portal as an exception keeps it out of the destination pick.
        var exceptPortals = new List<GameObject> { spawnPortal };
        var destinationPortal = warpPortalManager.GetRandomPortalWithoutExceptList(exceptPortals);

        originPosition = spawnPortal.transform.position;
        destinationPosition = destinationPortal.transform.position;

        // The position is set before the agent is enabled, so the agent starts at the spawn
        // portal.
        transform.position = originPosition;
        agent.enabled = true;
        gameObject.SetActive(true);

        // A spawn point off the NavMesh ends the walk at once and reports to the manager.
        if (!agent.isOnNavMesh)
        {
            StopMove();
            return;
        }
        agent.SetDestination(destinationPosition);
    }

    private void StopMove()
    {
        agent.enabled = false;
        gameObject.SetActive(false);
        // Reports this walker to the NPC manager after hiding it.
        Main.NpcManager.ReRandomNpcWalkable(GetComponent<NpcWalkController>());
    }

    private void SettingAgent()
    {
        agent.speed = 2f;
        agent.angularSpeed = 400f;
        agent.acceleration = 10f;
        agent.stoppingDistance = 0.5f;
    }

    private void OnTriggerEnter(Collider other)
    {
        // OR keeps the flag set while inside a crossroad trigger; any crossroad exit clears it,
        // even if another crossroad trigger still overlaps.
        onCrossRoad |= CheckIsCrossRoadController(other);
    }

    private void OnTriggerExit(Collider other)
    {
        onCrossRoad &= !CheckIsCrossRoadController(other);
    }

    private bool CheckIsCrossRoadController(Collider other)
    {
        // Crossroad triggers are recognised by a substring of the collider's GameObject name.
        return other.name.Contains("CrossRoadController");
    }
}
