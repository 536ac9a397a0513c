using UniRx;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;

/// <summary>
/// Moves the player with its NavMeshAgent: a ground click or drag walks to the pointed point, and a
/// clicked interactable is walked to until it is within its distance, then executed.
/// </summary>
[RequireComponent(typeof(NavMeshAgent))]
public class PlayerMovement : MonoBehaviour
{
    public NavMeshAgent agent;
    public GhostBarrier ghostBarrier;

    /// <summary>
    /// The input lock: while false, clicks neither move the player nor start a use.
    /// </summary>
    public bool handleInput = true;

    /// <summary>
    /// Held true for the first second after login while the saved position is applied; the player
    /// takes no input meanwhile.
    /// </summary>
    public bool isComeFromLogin;

    private InteractableObject pendingTarget;

    private bool IsTakingInput
    {
        get
        {
            return handleInput && !isComeFromLogin;
        }
    }

    private void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    /// <summary>
    /// The agent's speed follows CharacterManager's movement speed, which exists only once Main's
    /// setup has made it.
    /// </summary>
    private void Start()
    {
        Main.CharacterManager.WaitMoveSpeedPropertyHasSetObservable().Subscribe(_ =>
        {
            Main.CharacterManager.MovementSpeed.Subscribe(speed => { agent.speed = speed; }).AddTo(this);
        }).AddTo(this);
    }

    /// <summary>
    /// A pending use runs once the player is within the target's distance; a locked input or a
    /// destroyed target drops it.
    /// </summary>
    private void Update()
    {
        if (!pendingTarget)
        {
            return;
        }

        if (!handleInput)
        {
            pendingTarget = null;
            return;
        }

        if (Vector3.Distance(transform.position, pendingTarget.transform.position) > pendingTarget.distance)
        {
            return;
        }

        var arrived = pendingTarget;
        pendingTarget = null;
        agent.isStopped = true;
        arrived.Execute();
    }

    public void OnGroundClick(BaseEventData data)
    {
        MoveToPointer(data);
    }

    public void OnGroundDrag(BaseEventData data)
    {
        MoveToPointer(data);
    }

    /// <summary>
    /// Walks to the target and stops within its distance, then calls its Execute.
    /// </summary>
    public void OnInteractableClickAndStop(InteractableObject target)
    {
        if (!IsTakingInput)
        {
            return;
        }

        pendingTarget = target;
        MoveTo(target.transform.position);
    }

    /// <summary>
    /// Shows the barrier child, which keeps itself shown while the GhostBarrier buff is held.
    /// </summary>
    public void OpenGhostBarrier()
    {
        ghostBarrier.gameObject.SetActive(true);
    }

    /// <summary>
    /// A ghost that reaches the player catches them (the barrier's larger sphere stops it first).
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        var ghost = other.GetComponent<GhostController>();
        if (ghost)
        {
            ghost.Execute();
        }
    }

    /// <summary>
    /// Presses over NGUI and pointers that hit nothing are ignored; a ground move cancels a pending
    /// use.
    /// </summary>
    private void MoveToPointer(BaseEventData data)
    {
        if (!IsTakingInput || CameraUtil.Instance.IsSelectUIRoot())
        {
            return;
        }

        var raycast = ((PointerEventData)data).pointerCurrentRaycast;
        if (!raycast.gameObject)
        {
            return;
        }

        pendingTarget = null;
        MoveTo(raycast.worldPosition);
    }

    /// <summary>
    /// Restarts an agent that was stopped, by an arrival or by another panel.
    /// </summary>
    private void MoveTo(Vector3 point)
    {
        agent.isStopped = false;
        agent.SetDestination(point);
    }
}
