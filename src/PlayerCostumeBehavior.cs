/*
 * Opens the costume screen for one CostumeType. Execute first runs Init, which hides the main UI,
 * makes or reuses the panel object, builds the male and female preview sets and initialises the
 * panel. Execute then stops the clock and hands the matching item lists to the panel's fill
 * method. While the screen is open, SetPlayerEquipped records choices in the current gender's
 * preview set. SavePlayerEquipped then makes that set the ItemPod's equipped items, redresses the
 * in-world player and saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCostumeBehavior : NpcBehaviourBase
{
    public GameObject costumeUiPrefab;
    public GameObject uiRoot;

    public GameObject costume;
    public CostumeType costumeType;
    private CostumePanelController costumePanelController;


    public PlayerEquippedBean playerEquipedPreView;

    public PlayerEquippedBean playerEquipedPreViewMale;
    public PlayerEquippedBean playerEquipedPreViewFemale;

    /// <summary>
    /// Built in Init from the two preview beans and shared by reference with the panel's dictionary
    /// of the same name.
    /// </summary>
    public Dictionary<GenderType, PlayerEquippedBean> dicEquippedBean;

    public override void Execute()
    {
        Init();
        
        Main.ClockManager.IsTimeStop = true;
        ItemPod itemPod = Main.ItemManager.ItemPod;
        switch (costumeType)
        {
            case CostumeType.DressUp:
                var equipmentBodyList = new List<EquipmentBean>(itemPod.EquipmentBodyBeanList);
                // If no body name contains "none", Find returns null and Remove just returns
                // false.
                var nudeBean = equipmentBodyList.Find(x => x.Name.Contains("none"));
                // This removes the "none" body from a copy, so the ItemPod list keeps it.
                equipmentBodyList.Remove(nudeBean);
                InitWardRobe(equipmentBodyList);                
                break;
            case CostumeType.MakeUp:
                var equipmentPropList = itemPod.EquipmentPropBeanList;
                var equipmentHairList = itemPod.EquipmentHairBeanList;
                InitVanity(equipmentPropList, equipmentHairList);
                break;
            case CostumeType.CreateCharacter:
                var createPropList = itemPod.PlayerEquipmentPropList;
                var createHairList = itemPod.PlayerEquipmentHairList;
                var createBodyList = itemPod.PlayerEquipmentBodyList;
                // The hair list goes in the first slot, which InitCreateCharacter puts into
                // subItemGrid, the grid InitVanity uses for hair; the prop list goes to
                // mainItemGrid.
                InitCreateCharacter(createHairList, createPropList, createBodyList);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Must run before any fill method; Execute calls it first.
    /// </summary>
    public void Init()
    {
        Main.UIManager.SetActiveMainUIPanel(false);

        if (uiRoot == null)
        { 
            uiRoot = CameraUtil.PermanentRoot.gameObject;
        }
        // In Unity a destroyed object compares equal to null, so after Dismiss a new panel is
        // created on the next call.
        if (costume == null)
        {
            costume = MonoSingleton<GameObjectUtil>.Instance.AddChild(uiRoot, costumeUiPrefab);
        }
        costumePanelController = costume.GetComponent<CostumePanelController>();
        
        switch (costumeType)
        {
            case CostumeType.DressUp:
                SetPlayerEquipedPreViewCurrent();
                break;
            case CostumeType.MakeUp:
                SetPlayerEquipedPreViewCurrent();
                break;
            case CostumeType.CreateCharacter:
                SetPlayerEquipedPreViewDefault();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        this.dicEquippedBean = new Dictionary<GenderType, PlayerEquippedBean>()
        {
            {GenderType.Male, playerEquipedPreViewMale},
            {GenderType.Female, playerEquipedPreViewFemale}
        };
        this.costumePanelController.Init(this);
        // Runs after the panel's Init, so the ItemPod's saved items go onto the preview over the
        // per-gender set Init applied; slots that are null in the saved set keep what Init put
        // there.
        this.costumePanelController.previewCharacterController.playerCostume.UpdatePlayerCostume();
    }

    /// <summary>
    /// Both genders start from the same saved items. New beans are made so preview changes leave
    /// ItemPod.PlayerEquipped alone until SavePlayerEquipped, though the item objects themselves
    /// are shared.
    /// </summary>
    public void SetPlayerEquipedPreViewCurrent()
    {
        var equipped = Main.ItemManager.ItemPod.PlayerEquipped;
        playerEquipedPreViewMale = new PlayerEquippedBean(equipped.Hair, equipped.Body, equipped.Prop, equipped.Face);
        playerEquipedPreViewFemale =
            new PlayerEquippedBean(equipped.Hair, equipped.Body, equipped.Prop, equipped.Face);
    }

    /// <summary>
    /// Picks each gender's default hair, body and prop by a name substring from the player
    /// equipment lists. A missing match leaves that slot null, which PlayerCostume.SetAllEquipment
    /// skips. Face stays null.
    /// </summary>
    public void SetPlayerEquipedPreViewDefault()
    {
        var defaultEquipmentSetMaleName = "mush_have";
        var defaultEquipmentSetFemaleName = "street";
        var itemPod = Main.ItemManager.ItemPod;
        playerEquipedPreViewMale = new PlayerEquippedBean(
            itemPod.PlayerEquipmentHairList.Find(equipment =>
                equipment.Name.Contains(defaultEquipmentSetMaleName)),
            itemPod.PlayerEquipmentBodyList.Find(equipment =>
                equipment.Name.Contains(defaultEquipmentSetMaleName)),
            itemPod.PlayerEquipmentPropList.Find(equipment =>
                equipment.Name.Contains(defaultEquipmentSetMaleName)), null);
        playerEquipedPreViewFemale = new PlayerEquippedBean(
            itemPod.PlayerEquipmentHairList.Find(equipment =>
                equipment.Name.Contains(defaultEquipmentSetFemaleName)),
            itemPod.PlayerEquipmentBodyList.Find(equipment =>
                equipment.Name.Contains(defaultEquipmentSetFemaleName)),
            itemPod.PlayerEquipmentPropList.Find(equipment =>
                equipment.Name.Contains(defaultEquipmentSetFemaleName)), null);
    }

    public void InitWardRobe(List<EquipmentBean> equipmentList)
    {
        costumePanelController.InitWardRobe(equipmentList);
    }

    public void InitVanity(List<EquipmentBean> equipmentPropList, List<EquipmentBean> equipmentHairList)
    {
        costumePanelController.InitVanity(equipmentPropList, equipmentHairList);
    }

    public void InitCreateCharacter(List<EquipmentBean> equipmentPropList, List<EquipmentBean> equipmentHairList,
        List<EquipmentBean> equipmentBodyList)
    {
        costumePanelController.InitCreateCharacter(equipmentPropList, equipmentHairList, equipmentBodyList);
    }


    /// <summary>
    /// Only the current gender's set changes. The cast follows equipment.Type, so a bean whose
    /// class does not match its Type throws InvalidCastException; other types are ignored.
    /// </summary>
    public void SetPlayerEquipped(EquipmentBean equipment)
    {
        var targetType = equipment.Type;
        switch (targetType)
        {
            case EquipmentType.Body:
                dicEquippedBean[Main.PlayerManager.Player.PlayerBean.Gender].Body = (EquipmentBodyBean) equipment;
                break;
            case EquipmentType.Prop:
                dicEquippedBean[Main.PlayerManager.Player.PlayerBean.Gender].Prop = (EquipmentPropBean) equipment;
                break;
            case EquipmentType.Hair:
                dicEquippedBean[Main.PlayerManager.Player.PlayerBean.Gender].Hair = (EquipmentHairBean) equipment;
                break;
            default:
                break;
        }
    }

    public void SavePlayerEquipped()
    {
        var playerManager = Main.PlayerManager;
        var player = playerManager.Player;
        PlayerBean playerBean = player.PlayerBean;
        ItemPod pod = Main.ItemManager.ItemPod;

        // 필요한 위치에서 장착된 아이템 가져오기 
        PlayerEquippedBean currentPlayerEquippedBean = dicEquippedBean[playerBean.Gender];

        // For a name such as "TinyFern", lowercased to "tinyfern", the hair is swapped for the
        // "none" hair from EquipmentHairBeanList, or for null if there is none.
        var nameLowerCase = playerBean.Name.ToLower();
        if (nameLowerCase.Contains("fern") && nameLowerCase.Contains("tiny"))
        {
            currentPlayerEquippedBean.Hair =
                pod.EquipmentHairBeanList.Find(equipment => equipment.Name.Contains("none"));
        }

        // paypack에 저장된 장착 아이템 update 
        pod.PlayerEquipped = currentPlayerEquippedBean;

        var playerCharacterController = playerManager.PlayerCharacterController;
        // When no player character controller exists, only the ItemPod and the save hold the
        // change.
        if (playerCharacterController != null)
        {
            playerCharacterController.playerCostume.UpdatePlayerCostume();
        }
        
        Main.SaveManager.Save(true);
    }

    /// <summary>
    /// Destroys only the panel; Dismiss also removes the preview character and restores the main
    /// UI.
    /// </summary>
    public void DeleteCostumePanel()
    {
        Destroy(this.costumePanelController.gameObject);
    }

    /// <summary>
    /// This and UpdatePreviewCharacterEquipment forward to the panel, so both need Init to have
    /// run.
    /// </summary>
    public void UpdateItemSelected()
    {
        costumePanelController.UpdateSelected();
    }

    public void UpdatePreviewCharacterEquipment()
    {
        costumePanelController.UpdateEquipmentFromChangeGender();
    }
}
