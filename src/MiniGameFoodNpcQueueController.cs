/*
 * Keeps track of which NPC group is at the counter in the food game. Init registers the groups
 * with the scene's movement queue and subscribes to its move events. When a group arrives, its
 * customers become the current group and pick orders, and when it starts leaving they turn away.
 * Once out, the group is re-added at index 0, and its customers get a new model and close their
 * bubbles.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MiniGameFoodNpcQueueController : MonoBehaviour
{
    [SerializeField]
    private List<MiniGameNpcMovementController> npcGroupList;

    public List<MiniGameFoodShopNpcCustomerController> currentGroupCustomer;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        var movement = MonoInstance<MiniGameFoodSceneController>.Instance.movementController;
        movement.OnMoveInComplete += OnMoveInComplete;
        movement.OnMoveOutStart += OnMoveOutStart;
        movement.OnMoveOutComplete += OnMoveOutComplete;
        // Reversing the list first means the last inspector entry is added with index 0.
        npcGroupList.Reverse();
        npcGroupList
            .Select((npcGroup, index) => new {
                npcGroup = npcGroup,
                index = index
            })
            .ToList()
            .ForEach(map =>
            {
                movement.AddMiniGameNpcMovement(map.npcGroup, map.index);
            });
    }

    public void Move()
    {
        MonoInstance<MiniGameFoodSceneController>.Instance.movementController.NextAll();
    }

    void OnMoveInComplete(MiniGameNpcMovementController npcMovement)
    {
        var npcs = npcMovement.GetComponentsInChildren<MiniGameFoodShopNpcCustomerController>();
        // The current group is replaced wholesale, so indexes from drop areas refer to the group
        // that arrived most recently.
        currentGroupCustomer = npcs.ToList();
        currentGroupCustomer.ForEach(npcFoodCustomer => npcFoodCustomer.Init());
    }

    void OnMoveOutStart(MiniGameNpcMovementController npcMovement)
    {
         currentGroupCustomer.ForEach(npcFoodCustomer => npcFoodCustomer.OnOutStart());
    }

    void OnMoveOutComplete(MiniGameNpcMovementController npcMovement)
    {
        var movement = MonoInstance<MiniGameFoodSceneController>.Instance.movementController;
        // Re-adding the departed group at index 0 recycles it, so a fixed set of groups can cycle
        // through rounds indefinitely.
        movement.AddMiniGameNpcMovement(npcMovement, 0);

        var npcs = npcMovement.GetComponentsInChildren<MiniGameFoodShopNpcCustomerController>();
        npcs.ToList().ForEach(npcFoodCustomer =>
        {
            npcFoodCustomer.ChangeModel();
            npcFoodCustomer.CloseBubble();
        }
        );
    }

}
