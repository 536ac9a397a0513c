/*
 * Wires the scene's NPC movement queue to grocery NPCs. On start it subscribes to the move-in,
 * move-out-start and move-out-complete events, then registers each NPC with an index after
 * reversing the list. An NPC that finishes moving in becomes currentNpc and gets a fresh order.
 * One that starts leaving settles its score, and one that has left is re-added at index 0 with its
 * bubble closed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GroceryNpcQueueController : MonoBehaviour
{
    [SerializeField] private List<MiniGameNpcMovementController> npcList;
    public GroceryNpcController currentNpc;

    #region Unity core method
    public void Start()
    {
        Init();
    }
    #endregion

    #region Normal method
    public void Init()
    {
        MiniGameNpcMovementQueueController movement = MonoInstance<GrocerySceneController>.Instance.movementManager;
        movement.OnMoveInComplete += OnMoveInComplete;
        movement.OnMoveOutStart += OnMoveOutStart;
        movement.OnMoveOutComplete += OnMoveOutComplete;

        // Reversing first means the last NPC in the serialized list is registered with index 0.
        npcList.Reverse();
        npcList.Select((npc, index) => new { npc, index })
            .ToList()
            .ForEach((map) => { movement.AddMiniGameNpcMovement(map.npc, map.index); });
    }

    public void Move()
    {
        MiniGameNpcMovementQueueController movement = MonoInstance<GrocerySceneController>.Instance.movementManager;
        movement.NextAll();
    }
    #endregion

    #region Handle event
    private void OnMoveInComplete(MiniGameNpcMovementController npcMovement)
    {
        GroceryNpcController npc = currentNpc = npcMovement.GetComponent<GroceryNpcController>();
        npcMovement.gameObject.SetActive(true);
        npc.Init();
    }

    private void OnMoveOutStart(MiniGameNpcMovementController npcMovement)
    {
        npcMovement.GetComponent<GroceryNpcController>().OnOutStart();
    }

    private void OnMoveOutComplete(MiniGameNpcMovementController npcMovement)
    {
        MiniGameNpcMovementQueueController movement = MonoInstance<GrocerySceneController>.Instance.movementManager;
        movement.AddMiniGameNpcMovement(npcMovement, 0);

        GroceryNpcController npc = npcMovement.GetComponent<GroceryNpcController>();
        npc.CloseBubble();
    }
    #endregion
}
