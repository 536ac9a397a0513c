/*
 * Drives one costume item cell: it shows an equipment's sprite, grays out and disables unowned
 * items, and runs a two-tap preview-then-accept flow. InitCostumeItemCell subscribes the cell's
 * Clicked and Selected handlers to the panel controller's OnItemCellClick and selected delegates,
 * so one click is broadcast to every subscribed cell. The clicked cell acts on it and the others
 * drop their preview state. costumeController is assigned only in InitCostumeItemCell, which must
 * run before a button click reaches Click.
 */
using UnityEngine;

public class CostumeItemCell : MonoBehaviour
{
    public EquipmentBean equipment;
    public ItemCellController itemCellController;
    public UIButton button;
    public GameObject selectedBorder;
    public GameObject selectButton;
    CostumePanelController costumeController;


    /// <summary>
    /// True after the first tap on this cell shows a preview; the next tap on the same cell accepts
    /// the equipment, and a tap on any other cell resets it.
    /// </summary>
    bool onPreview = false;
    /// <summary>
    /// Set in SetUpCell when the panel is in character creation; one tap then applies, marks and
    /// saves the equipment with no preview step.
    /// </summary>
    public bool notPreview = false;
    public void Start()
    {

        EventDelegate.Add(button.onClick, Click);

    }


    public void Click()
    {
        costumeController.OnItemCellClick(gameObject);


    }

    public void Selected(EquipmentBean equipment)
    {
        // Each cell compares its own equipment with the broadcast one, so cells that don't hold it
        // hide their border.
        bool isSelected = this.equipment == equipment;
        selectedBorder.SetActive(isSelected);
    }

    public void Clicked(GameObject btn)
    {
        // Every subscribed cell gets the broadcast; only the cell whose GameObject was clicked
        // acts, and the rest clear their preview in the else branch.
        if (gameObject == btn)
        {


            if (notPreview)
            {
                costumeController.SetEquipmentFromItemCell(equipment);
                costumeController.selected(equipment);
                costumeController.SaveAcceptedEquipment(equipment);

            }
            else
            {
                // First tap previews the equipment and records this cell as the pending button of
                // the current tab; a cell with no equipment does nothing.
                if (!onPreview)
                {
                    if (equipment.IsNotNull())
                    {
                        onPreview = true;
                        selectButton.SetActive(true);

                        costumeController.SetEquipmentFromItemCell(equipment);
                        costumeController.dicBtnInTab[costumeController.currentTab] = gameObject;
                    }
                }
                else
                {
                    // Second tap accepts: it hides the select button, broadcasts the selection,
                    // saves it and clears the tab's pending button.
                    selectButton.SetActive(false);

                    if (equipment.IsNotNull())
                    {
                        costumeController.selected(equipment);
                        costumeController.SaveAcceptedEquipment(equipment);
                        costumeController.dicBtnInTab[costumeController.currentTab] = null;
                    }

                }


            }


        }
        else
        {
            onPreview = false;
            selectButton.SetActive(false);
        }


    }


    public void InitCostumeItemCell(EquipmentBean equipment, CostumePanelController costumeController)
    {
        this.costumeController = costumeController;
        // Hooks this cell into the controller's broadcasts, so Clicked and Selected run on it for
        // every click or selection on the panel.
        this.costumeController.OnItemCellClick += Clicked;
        this.costumeController.selected += Selected;
        // Cleared first, so a null equipment leaves an empty cell and keeps the previous equipment
        // field unchanged.
        this.itemCellController.SetEmpty();

         if (equipment.IsNotNull())
        {
            this.equipment = equipment;
            SetUpCell();
        }

    }

    public void SetUiDeseletCell()
    {
        selectedBorder.SetActive(false);
        selectButton.SetActive(false);
    }

    public void SetUiSelecttion()
    {
        selectedBorder.SetActive(false);
        selectButton.SetActive(true);
    }

    public void SetUpCell()
    {
        string spritePath = equipment.Path;
        Sprite itemSprite = null;
        itemSprite = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(spritePath);
        // Read here, after InitCostumeItemCell has assigned costumeController.
        notPreview = costumeController.currentType == CostumeType.CreateCharacter;
        this.itemCellController.SetItem(itemSprite);
        // Unowned items are grayed and their button disabled, so they can't be previewed or
        // picked.
        if (!equipment.IsHave)
        {
            this.itemCellController.SetColorGray();
            button.enabled = false;
        }
        SetUiDeseletCell();

    }
}
