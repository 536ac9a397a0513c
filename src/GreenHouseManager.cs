/*
 * Creates twenty plant fields with IDs 1 to 20 and grows them once per game day. Fields in the
 * Watering state grow first. Then, if the player has the automatic watering buff, every field with
 * a nonzero seed ID is put back to Watering for the next day. Calling InitPlantFieldList again
 * replaces the fields and registers a second daily hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class GreenHouseManager : MonoBehaviour
{
    private const int PLANT_FIELD_COUNT = 20;

    public List<PlantFieldBean> plantFieldList;

    public void InitPlantFieldList()
    {
        plantFieldList = Enumerable.Range(1, PLANT_FIELD_COUNT)
            .Select(id => new PlantFieldBean(id))
            .ToList();

        System.Action<DateTime, DateTime> onClockEvent = (currentTime, oldTime) =>
        {
            GrowthWatering(this.plantFieldList);
        };
        var actionClock = new ActionClockBean(onClockEvent, TimeIntervalType.Day);
        Main.ClockManager.AddActionClock(actionClock);
    }

    public void SetRewardToPlayer(int rewardID)
    {
        // Adds one to the item with this ID.
        Main.ItemManager.ItemPod.ItemBeanIdDict[rewardID].Amount += 1;
    }

    public void GrowthWatering(List<PlantFieldBean> fieldList)
    {
        fieldList.FindAll(field => field.PlantFieldState == PlantFieldState.Watering).
            ForEach(field => field.Growth());

        var autoWaterBuffBean = Main.BuffManager.BuffBeanDict[BuffType.AutomaticWatering];
        if (autoWaterBuffBean.IsHave)
        {
            this.AutoWater();
        }
    }

    public void AutoWater()
    {
        plantFieldList.FindAll(field => field.SeedID != 0).
            ForEach(field => field.PlantFieldState = PlantFieldState.Watering );
    }
}
