/*
 * Builds a lookup from each buff type to a BuffBean that pairs it with the permanent key item of a
 * matching name. Once the game's setup signal fires, it attaches callbacks to the key items for
 * automatic watering, nearest-item finding, move speed and ghost barrier. CreateBuffBeanDict must
 * assign BuffBeanDict before those subscriptions fire, because every callback indexes the
 * dictionary. The move speed and ghost barrier callbacks also wait until the character manager has
 * its movement speed property or a player movement object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;


public class BuffManager : MonoBehaviour
{
    #region Public

    public Dictionary<BuffType, BuffBean> BuffBeanDict { get; private set; }

    public void CreateBuffBeanDict(List<PermanentKeyItem> specialItemBeanList)
    {
        // List.Find returns null when no item has the given name, so a bean is built with a null
        // item in that case.
        var buffBeanList = new List<BuffBean>()
        {
            new BuffBean(BuffType.BusTravel, specialItemBeanList.Find(x => x.Name == "tool_item_busticket")),
            new BuffBean(BuffType.UnlockExportShop, specialItemBeanList.Find(x => x.Name == "tool_item_exportshopcard")),
            new BuffBean(BuffType.FriendPointGreetingMultiply, specialItemBeanList.Find(x => x.Name == "tool_item_godspeech")),
            new BuffBean(BuffType.OverCharge, specialItemBeanList.Find(x => x.Name == "tool_item_midascard")),
            new BuffBean(BuffType.GhostBarrier, specialItemBeanList.Find(x => x.Name == "tool_item_holynecklace")),
            new BuffBean(BuffType.IncreaseMoveSpeed, specialItemBeanList.Find(x => x.Name == "tool_item_superboots")),
            new BuffBean(BuffType.IncreasePlantGrowRate, specialItemBeanList.Find(x => x.Name == "tool_item_goldenspoon")),
            new BuffBean(BuffType.IncreaseMiniGameStar, specialItemBeanList.Find(x => x.Name == "tool_item_serum")),
            new BuffBean(BuffType.FindNearItem, specialItemBeanList.Find(x => x.Name == "tool_item_gt200")),
            new BuffBean(BuffType.Discount, specialItemBeanList.Find(x => x.Name == "tool_item_discountcard")),
            new BuffBean(BuffType.AutomaticWatering, specialItemBeanList.Find(x => x.Name == "tool_item_autowater")),
            new BuffBean(BuffType.IncreaseMaxGivePerDay, specialItemBeanList.Find(x => x.Name == "tool_item_goldenbowl")),
            new BuffBean(BuffType.GameDueling, specialItemBeanList.Find(x=> x.Name == "tool_item_duel")),
            new BuffBean(BuffType.CloseBugParticle, specialItemBeanList.Find(x=> x.Name == "tool_item_bugslayer")),
            new BuffBean(BuffType.ChangeDayNoDecreaseFp, specialItemBeanList.Find(x=> x.Name == "tool_item_darkstick")),
            new BuffBean(BuffType.CleanTrash, specialItemBeanList.Find(x=> x.Name == "tool_item_flood")),
            new BuffBean(BuffType.GrowPlant, specialItemBeanList.Find(x=> x.Name == "tool_item_plant")),
            new BuffBean(BuffType.SaveSea, specialItemBeanList.Find(x=> x.Name == "tool_item_savesea")),
            new BuffBean(BuffType.Intend, specialItemBeanList.Find(x=> x.Name == "tool_item_mayor")),
        };
        // ToDictionary throws on a duplicate key. Each BuffType appears once in the list above, so
        // adding a second bean with an existing type would fail here.
        BuffBeanDict = buffBeanList.ToDictionary(buffBean => buffBean.BuffType);
        // Wiring runs after the dictionary is assigned. The subscriptions read BuffBeanDict only
        // inside their callbacks, which run once setup finishes.
        SetActionToAllSpecialItem();
    }

    #endregion


    #region private

    private void SetActionToAllSpecialItem()
    {
        SetActiveToSpecialItemWithoutWaiting();
        SetActiveToIncreaseMoveSpeedBuff();
        SetActiveToGhostBarrierBuff();
    }

    private void SetActiveToSpecialItemWithoutWaiting()
    {
        // These two actions need only the setup signal, because they just pass existing manager
        // methods as callbacks.
        Main.WaitSetupFinishObservable().Subscribe(_ =>
        {
            var autoWaterBuff = BuffBeanDict[BuffType.AutomaticWatering];
            autoWaterBuff.SpecialKeyItemBean.SetAction(Main.GreenHouseManager.AutoWater);

            var findNearItemBuff = BuffBeanDict[BuffType.FindNearItem];
            findNearItemBuff.SpecialKeyItemBean.SetAction(Main.GT200Manager.CheckHaveGT200ToFindNearest);
        });
    }

    private void SetActiveToIncreaseMoveSpeedBuff()
    {
        // ContinueWith moves on to the second observable after setup emits. The action is
        // therefore attached only once MovementSpeed exists, which TriggerMovementSpeed writes to.
        Main.WaitSetupFinishObservable().ContinueWith(Main.CharacterManager.WaitMoveSpeedPropertyHasSetObservable()).Subscribe(_ =>
        {
            var increaseMoveSpeedBuff = BuffBeanDict[BuffType.IncreaseMoveSpeed];
            increaseMoveSpeedBuff.SpecialKeyItemBean.SetAction(() =>
            {
                // The buff's float value becomes the speed multiplier, and the trigger recomputes
                // MovementSpeed with it at once.
                Main.CharacterManager.BuffSpeedMultiply = increaseMoveSpeedBuff.GetValueAsFloat;
                Main.CharacterManager.TriggerMovementSpeed();
            });
        });
    }

    private void SetActiveToGhostBarrierBuff()
    {
        // Setup is followed by a wait for a non-null PlayerMovement. The action reads
        // CharacterManager.PlayerMovement each time it runs.
        Main.WaitSetupFinishObservable().ContinueWith(Main.CharacterManager.WaitPlayerMovementNotNullObservable()).Subscribe(_ =>
        {
            var ghostBarrierBuff = BuffBeanDict[BuffType.GhostBarrier];
            ghostBarrierBuff.SpecialKeyItemBean.SetAction(() => Main.CharacterManager.PlayerMovement.OpenGhostBarrier());
        });
    }

    #endregion
}
