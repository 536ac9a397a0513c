/*
 * Connects the flower shop customers to the scene's movement queue. Start subscribes to its
 * move-in-complete, move-out-start and move-out-complete events and registers the serialized NPCs
 * with their list indices. A customer that finishes moving in is activated and given a new
 * request. A customer that starts moving out runs OnOutStart. A customer that has finished moving
 * out is re-added at index 0 with its bubble closed, so the same customers keep cycling through
 * the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FlowerShopCustomerQueueController : MonoBehaviour
{
    private MiniGameNpcMovementQueueController movementQueueController;
    [SerializeField]
    private List<MiniGameNpcMovementController> npcList;

    private void Start()
    {
        movementQueueController = MonoInstance<MiniGameFlowerShopSceneController>.Instance.movementQueueController;
        movementQueueController.OnMoveInComplete += OnMoveInComplete;
        movementQueueController.OnMoveOutStart += OnMoveOutStart;
        movementQueueController.OnMoveOutComplete += OnMoveOutComplete;

        // Reverse changes the serialized list in place, so the last inspector entry is registered
        // with index 0.
        npcList.Reverse();
        npcList.Select((npc, index) => new { npc, index }).ToList().ForEach(map =>
        {
            movementQueueController.AddMiniGameNpcMovement(map.npc, map.index);
        });
    }

    public void Move()
    {
        movementQueueController.NextAll();
    }
    private void OnMoveInComplete(MiniGameNpcMovementController npcMovement)
    {
        FlowerShopCustomerController flowerShopCustomerController = npcMovement.GetComponent<FlowerShopCustomerController>();
        npcMovement.gameObject.SetActive(true);
        flowerShopCustomerController.Init();
    }

    private void OnMoveOutStart(MiniGameNpcMovementController npcMovement)
    {
        FlowerShopCustomerController flowerShopCustomerController = npcMovement.GetComponent<FlowerShopCustomerController>();
        flowerShopCustomerController.OnOutStart();
    }

    private void OnMoveOutComplete(MiniGameNpcMovementController npcMovement)
    {
        // Re-adding at index 0 recycles the departed customer into the queue instead of removing
        // it.
        movementQueueController.AddMiniGameNpcMovement(npcMovement, 0);
        FlowerShopCustomerController flowerShopCustomerController = npcMovement.GetComponent<FlowerShopCustomerController>();
        flowerShopCustomerController.CloseBubble();
    }
}
