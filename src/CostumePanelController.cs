/*
 * Drives the costume screen. Init wires the toggles and buttons, takes the male and female preview
 * sets from a PlayerCostumeBehavior and spawns a preview character. Then one of InitWardRobe,
 * InitVanity or InitCreateCharacter fills the item grids with cells and pads them with blanks.
 * Each cell receives this panel: SetEquipmentFromItemCell tries an item on the preview, and
 * SaveAcceptedEquipment records it in the behavior's per-gender beans. The panel's dicEquippedBean
 * holds those same bean objects, so both sides see each change. The back button saves through the
 * behavior, then destroys the panel and the preview.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class CostumePanelController : MonoBehaviour
{
    public Action<GameObject> OnItemCellClick;
    
    /// <summary>
    /// Invoked with no null check in UpdateSelected, OnClickToggle and
    /// SetDefaultStageCostumeAfterItem, so it must be assigned before a fill method runs or a
    /// toggle fires, or a NullReferenceException follows.
    /// </summary>
    public Selected selected;
    
    public GameObject previewCharacterPrefab;
    /// <summary>
    /// Created by Init from previewCharacterPrefab; Dismiss destroys it together with the panel.
    /// </summary>
    [HideInInspector] public PreviewCharacterController previewCharacterController;

    public GameObject costumeCellPrefab;
    public UI2DSprite titleSprite;
    public UILabel titleLabel;
    public UIButton backButton;
    public UIButton camToggleButton;
    /// <summary>
    /// Copied from the behavior in Init; it picks the title text and the default stage handling
    /// before and after the cells are made.
    /// </summary>
    public CostumeType currentType;
    /// <summary>
    /// Looked up by currentType in Init; a type without an entry throws KeyNotFoundException there.
    /// </summary>
    private Dictionary<CostumeType, string> titleHeadTextDict = new Dictionary<CostumeType, string>()
    {
        { CostumeType.DressUp, "Costume" },
        { CostumeType.MakeUp, "Hair & Acceeories" },
        { CostumeType.CreateCharacter, "CREATE CHARACTER" }
    };

    public UIGrid mainItemGrid;
    public UIGrid subItemGrid;
    public UIGrid sub2ItemGrid;

    public UIScrollView mainBoard;
    public UIScrollView subBoard;
    public UIScrollView sub2Board;
    public GameObject toggleBarContainer;
    public UIToggle toggleHair;
    public UIToggle toggleProp;
    public UIToggle toggleBody;

    public delegate void Selected(EquipmentBean equipment);

    public enum Tab
    {
        hair,
        prop,
        body,
    }

    public Tab currentTab;
    public GameObject btnHair;
    public GameObject btnProp;
    public GameObject btnBody;

    [SerializeField] private Sprite iconCostume;

    [SerializeField] private Sprite iconHair;

    /// <summary>
    /// Built in Init; OnClickToggle turns on the selectButton of the CostumeItemCell on the button
    /// for the active tab.
    /// </summary>
    public Dictionary<Tab, GameObject> dicBtnInTab;
    /// <summary>
    /// Holds the same PlayerEquippedBean objects as the behavior's dictionary of the same name,
    /// keyed by gender, so choices stored through SaveAcceptedEquipment show up here too.
    /// </summary>
    public Dictionary<GenderType, PlayerEquippedBean> dicEquippedBean;
    private PlayerCostumeBehavior costumeBehavior;

    /// <summary>
    /// Must run before any fill method, since those use the preview character, the behavior and
    /// dicEquippedBean set up here. The behavior is stored before SetDefaultStageCostumeBeforeItem
    /// because that method reads currentType.
    /// </summary>
    public void Init(PlayerCostumeBehavior costumeBehavior)
    {
        EventDelegate.Add(camToggleButton.onClick, OnClickCamToggleButton);
        // NGUI toggles raise onChange when they turn off as well as on; OnClickToggle ignores the
        // off case.
        EventDelegate.Add(toggleProp.onChange, () => OnClickToggle(toggleProp));
        EventDelegate.Add(toggleHair.onChange, () => OnClickToggle(toggleHair));
        if (backButton != null)
        {
            EventDelegate.Add(backButton.onClick, OnClickBackButton);
        }

        if (toggleBody != null)
        {
            EventDelegate.Add(toggleBody.onChange, () => OnClickToggle(toggleBody));
        }

        if (Main.CharacterManager.PlayerMovement != null)
        {
            // Halts the player's NavMeshAgent so the character stays in place while the panel is
            // open.
            Main.CharacterManager.PlayerMovement.agent.isStopped = true;
        }

        this.costumeBehavior = costumeBehavior;
        currentType = costumeBehavior.costumeType;
        SetDefaultStageCostumeBeforeItem();

        titleLabel.text = titleHeadTextDict[currentType];
        previewCharacterController =
            Instantiate(previewCharacterPrefab).GetComponent<PreviewCharacterController>();
        this.dicEquippedBean = new Dictionary<GenderType, PlayerEquippedBean>()
        {
            { GenderType.Male, costumeBehavior.playerEquipedPreViewMale },
            { GenderType.Female, costumeBehavior.playerEquipedPreViewFemale }
        };
        dicBtnInTab = new Dictionary<Tab, GameObject>()
        {
            { Tab.body, btnBody },
            { Tab.hair, btnHair },
            { Tab.prop, btnProp },
        };

        // Runs last because it needs both the preview character and dicEquippedBean.
        UpdateEquipmentFromChangeGender();
    }

    /// <summary>
    /// Saves first, then Dismiss removes the panel and the preview, then the clock that
    /// PlayerCostumeBehavior.Execute stopped starts again.
    /// </summary>
    public void OnClickBackButton()
    {
        costumeBehavior.SavePlayerEquipped();
        Dismiss();
        Main.ClockManager.IsTimeStop = false;
    }


    public void OnClickCamToggleButton()
    {
        previewCharacterController.TogglePreviewCamera();
    }


    /// <summary>
    /// A missing body toggle counts as off, as Init and OnClickToggle allow it to be null.
    /// </summary>
    public void UpdateSelected()
    {
        // Each toggle that is on reports its own slot, so more than one call can happen; the bean
        // is the one for the player's current gender.
        var equipped = dicEquippedBean[Main.PlayerManager.Player.PlayerBean.Gender];
        if (toggleProp.value)
            selected.Invoke(equipped.Prop);
        if (toggleHair.value)
            selected.Invoke(equipped.Hair);
        if (toggleBody != null && toggleBody.value)
            selected.Invoke(equipped.Body);
    }

    /// <summary>
    /// Acts only when a toggle turns on. It shows the board that matches each toggle, then picks
    /// the tab and item. Later checks override earlier ones, so body beats hair and hair beats
    /// prop. With no toggle on, hair is reported and currentTab keeps its old value.
    /// </summary>
    public void OnClickToggle(UIToggle uiToggle)
    {
        if (uiToggle.value)
        {
            var isActiveNeedAccesory = toggleBody != null ? toggleBody.value : false;
            this.mainBoard.gameObject.SetActive(toggleProp.value);
            this.subBoard.gameObject.SetActive(toggleHair.value);
            this.sub2Board.gameObject.SetActive(isActiveNeedAccesory);

            var equipped = dicEquippedBean[Main.PlayerManager.Player.PlayerBean.Gender];

            var currentEquipment = equipped.Hair;
            if (toggleProp.value)

            {
                currentTab = Tab.prop;
                currentEquipment = equipped.Prop;
            }

            if (toggleHair.value)
            {
                currentTab = Tab.hair;
                currentEquipment = equipped.Hair;
            }

            if (isActiveNeedAccesory)
            {
                currentTab = Tab.body;
                currentEquipment = equipped.Body;
            }

            selected.Invoke(currentEquipment);
            // An unassigned tab button just gets no highlight; an assigned one must carry a
            // CostumeItemCell.
            var tabButton = dicBtnInTab[currentTab];
            if (tabButton != null)
                tabButton.GetComponent<CostumeItemCell>().selectButton.SetActive(true);
        }
    }

    // 타입에 따른 init 중복 코드 최소화를 위한 함수
    public void InitWardRobe(List<EquipmentBean> equipmentBodyList)
    {
        // Hides the toggle bar, since only bodies are listed. Owned items come first, and LINQ
        // ordering is stable, so each group keeps the list's order. Padding counts the whole list,
        // owned or not: for example, 10 items give 6 blanks.
        titleSprite.sprite2D = iconCostume;
        this.toggleBarContainer.SetActive(false);
        equipmentBodyList.OrderByDescending(item => item.IsHave).ToList()
            .ForEach(equipmentBody => { CreateCustomItemCell(equipmentBody, this.mainItemGrid); });

        SetEmptyCell(equipmentBodyList.Count, this.mainItemGrid);

        SetDefaultStageCostumeAfterItem();
        previewCharacterController.SetDefaultPreviewCamera(costumeBehavior.costumeType);
    }

    /// <summary>
    /// Hair fills subItemGrid and props fill mainItemGrid. Each list is sorted with owned items
    /// first and padded by its full count. The toggle bar switches between the two grids.
    /// </summary>
    public void InitVanity(List<EquipmentBean> equipmentPropList, List<EquipmentBean> equipmentHairList)
    {
        titleSprite.sprite2D = iconHair;
        this.toggleBarContainer.SetActive(true);
        equipmentHairList.OrderByDescending(item => item.IsHave).ToList()
            .ForEach(equipmentHair => { CreateCustomItemCell(equipmentHair, this.subItemGrid); });

        SetEmptyCell(equipmentHairList.Count, this.subItemGrid);
        equipmentPropList.OrderByDescending(item => item.IsHave).ToList()
            .ForEach(equipmentProp => { CreateCustomItemCell(equipmentProp, this.mainItemGrid); });

        SetEmptyCell(equipmentPropList.Count, this.mainItemGrid);
        SetDefaultStageCostumeAfterItem();
        previewCharacterController.SetDefaultPreviewCamera(costumeBehavior.costumeType);
    }

    /// <summary>
    /// Unlike the other fill methods, this one lists only owned items, sorted by ID. The first list
    /// fills subItemGrid, the second mainItemGrid and the third sub2ItemGrid, each padded by its
    /// owned count. No title sprite is set here.
    /// </summary>
    public void InitCreateCharacter(
        List<EquipmentBean> equipmentPropList,
        List<EquipmentBean> equipmentHairList,
        List<EquipmentBean> equipmentBodyList)
    {
        this.toggleBarContainer.SetActive(true);

        // Only owned items get cells here, and the padding counts those cells, so a list with 20
        // entries of which 3 are owned gets 3 cells plus 13 blanks.
        var ownedPropList = equipmentPropList.FindAll(x => x.IsHave).OrderBy(item => item.ID).ToList();
        ownedPropList.ForEach(equipmentProp => { CreateCustomItemCell(equipmentProp, subItemGrid); });

        SetEmptyCell(ownedPropList.Count, this.subItemGrid);
        equipmentHairList.FindAll(x => x.IsHave).OrderBy(item => item.ID).ToList()
            .ForEach(equipmentHair => { CreateCustomItemCell(equipmentHair, mainItemGrid); });

        SetEmptyCell(equipmentHairList.Count(x => x.IsHave), this.mainItemGrid);
        equipmentBodyList.FindAll(x => x.IsHave).OrderBy(item => item.ID).ToList()
            .ForEach(equipmentBody => { CreateCustomItemCell(equipmentBody, sub2ItemGrid); });

        SetEmptyCell(equipmentBodyList.Count(x => x.IsHave), this.sub2ItemGrid);
        SetDefaultStageCostumeAfterItem();
        previewCharacterController.SetDefaultPreviewCamera(costumeBehavior.costumeType);
    }

    /// <summary>
    /// Runs in Init before any cells exist. For DressUp the sub board stays hidden, because
    /// InitWardRobe fills only mainItemGrid.
    /// </summary>
    private void SetDefaultStageCostumeBeforeItem()
    {
        if (currentType == CostumeType.DressUp)
        {
            this.subBoard.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs after the cells are made. DressUp has no toggles, so the body is reported directly.
    /// Other modes turn the hair toggle on, and when the value changes, the onChange handler added
    /// in Init runs OnClickToggle.
    /// </summary>
    private void SetDefaultStageCostumeAfterItem()
    {
        if (currentType == CostumeType.DressUp)
        {
            selected.Invoke(dicEquippedBean[Main.PlayerManager.Player.PlayerBean.Gender].Body);
        }
        else
        {
            toggleHair.value = true;
        }
    }

    /// <summary>
    /// Pads a grid toward 16 cells. The number of blanks is the larger of 16 - count and 16 %
    /// count, with the remainder taken as 0 when count is 0. So 0 items give 16 blanks, 5 give
    /// max(11, 1) = 11, 16 give 0, and 20 give max(-4, 16) = 16.
    /// </summary>
    private void SetEmptyCell(int count, UIGrid grid)
    {
        var targetCellEmptyCount = 16 - count;
        var reminder = count > 0 ? 16 % count : 0;
        var cellCount = Mathf.Max(targetCellEmptyCount, reminder);
        for (int i = 0; i < cellCount; i++)
        {
            CreateCustomItemCell(null, grid);
        }
    }


    /// <summary>
    /// Instantiates costumeCellPrefab under the grid and gives the cell this panel so it can call
    /// back; the grid is not repositioned here.
    /// </summary>
    private void CreateCustomItemCell(EquipmentBean equipment, UIGrid grid)
    {
        var custom = MonoSingleton<GameObjectUtil>.Instance.AddChild(grid.gameObject, costumeCellPrefab);
        var itemCell = custom.GetComponent<CostumeItemCell>();
        itemCell.InitCostumeItemCell(equipment, this);
    }

    /// <summary>
    /// Turns the main UI back on, which PlayerCostumeBehavior.Init hid, and destroys the preview
    /// character and this panel; the panel must not be used afterwards.
    /// </summary>
    public void Dismiss()
    {
        Main.UIManager.SetActiveMainUIPanel(true);
        Destroy(previewCharacterController.gameObject);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Changes only the preview model; nothing is stored until SaveAcceptedEquipment runs and the
    /// back button saves.
    /// </summary>
    public void SetEquipmentFromItemCell(EquipmentBean equipment)
    {
        previewCharacterController.playerCostume.SetEquipment(equipment);
    }

    /// <summary>
    /// Switches the preview model to the player's current gender and dresses it in that gender's
    /// bean; call it again after the gender changes.
    /// </summary>
    public void UpdateEquipmentFromChangeGender()
    {
        var gender = Main.PlayerManager.Player.PlayerBean.Gender;
        previewCharacterController.SetGenderPlayerObject(gender);
        previewCharacterController.playerCostume.SetAllEquipment(dicEquippedBean[gender]);
    }

    /// <summary>
    /// Stores the item in the behavior's bean for the current gender; it reaches the ItemPod and
    /// the save only when OnClickBackButton calls SavePlayerEquipped.
    /// </summary>
    public void SaveAcceptedEquipment(EquipmentBean equipment)
    {
        costumeBehavior.SetPlayerEquipped(equipment);
    }
}
