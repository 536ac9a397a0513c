/*
 * Stores one plant field's seed, growth days and watering state in Dialogue System Lua variables
 * whose names end with the cell id. It derives the growth level and harvest readiness from those
 * values. Setting SeedID also looks the seed up in the player's seed inventory to fill Seed.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class PlantFieldBean
{
    public const int TOTAL_PLANT_STATE = 4;
    public const string SEED_ID_KEY = "plantSeedID";
    public const string GROWTH_DAY_KEY = "plantGrowthDay";
    public const string STATE_KEY = "plantState";

    public PlantFieldBean(int cellID)
    {
        CellID = cellID;
        // Reads the stored id and writes it back, so the setter resolves Seed from the inventory.
        SeedID = SeedID;
    }

    public int CellID { get; private set; }
    public SeedBean Seed { get; private set; }

    public int SeedID
    {
        get { return DialogueLua.GetVariable(GetSelfSeedIDKey()).AsInt; }
        set
        {
            DialogueLua.SetVariable(GetSelfSeedIDKey(), value);
            var userSeedInventory = Main.ItemManager.ItemPod.SeedBeanDict;
            // Ids that are not in the inventory leave Seed null.
            if (userSeedInventory.ContainsKey(value))
            {
                Seed = Main.ItemManager.ItemPod.SeedBeanDict[value];
            }
            else
            {
                Seed = null;
            }
        }
    }

    public int GrowthDay
    {
        get { return DialogueLua.GetVariable(GetSelfGrowthDayKey()).AsInt; }
        set { DialogueLua.SetVariable(GetSelfGrowthDayKey(), value); }
    }

    public PlantFieldState PlantFieldState
    {
        get { int stateValue = DialogueLua.GetVariable(GetSelfStateKey()).AsInt; return stateValue.ConvertToEnum<PlantFieldState>(); }
        set { DialogueLua.SetVariable(GetSelfStateKey(), (int)value); }
    }

    public int PlantLv
    {
        get
        {
            bool plantNotGrowth = GrowthDay == 0;
            if (plantNotGrowth) 
                return 1;           

            // Splits HarvestDay into four equal ranges. For example, HarvestDay 8 and GrowthDay 5
            // give floor(5 / 2) = 2, while GrowthDay 1 clamps up to 1 and GrowthDay 10 clamps down
            // to 4.
            float range = Seed.HarvestDay / (float)TOTAL_PLANT_STATE;
            int plantLv = Mathf.FloorToInt(this.GrowthDay / range);
            return Mathf.Clamp(plantLv, 1, TOTAL_PLANT_STATE);
        }
    }

    public void Clear()
    {
        SeedID = 0;
        GrowthDay = 0;
    }

    public void SetNewSeed(SeedBean seed)
    {
        SeedID = seed.ID;
        GrowthDay = 0;

        var automaticWatering = Main.BuffManager.BuffBeanDict[BuffType.AutomaticWatering];
        if (automaticWatering.IsHave)
        {
            PlantFieldState = PlantFieldState.Watering;
        }
    }

    public void Growth()
    {
        // The watering state is reset on every growth call, whether or not the plant grows.
        PlantFieldState = PlantFieldState.NonWatering;

        if (Seed.IsNotNull() && !IsFullyGrowth())
        {
            int bonusGrowthDay = 0;
            var increasePlantGrowRateBuff = Main.BuffManager.BuffBeanDict[BuffType.IncreasePlantGrowRate];
            if (increasePlantGrowRateBuff.IsHave)
            {
                bonusGrowthDay = increasePlantGrowRateBuff.GetValueAsInt;
            }
            // Adds one day plus the buff value, so a buff of 2 advances three days.
            GrowthDay++;
            GrowthDay += bonusGrowthDay;
        }
    }

    public bool IsFullyGrowth()
    {
        // Requires a non-null Seed.
        return GrowthDay >= Seed.HarvestDay;
    }

    private string GetSelfSeedIDKey()
    {
        // For example, cell 3 uses the variable "plantSeedID3".
        return SEED_ID_KEY + CellID;
    }

    private string GetSelfGrowthDayKey()
    {
        return GROWTH_DAY_KEY + CellID;
    }

    private string GetSelfStateKey()
    {
        return STATE_KEY + CellID;
    }

}
