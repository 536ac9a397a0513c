/*
 * Runs the greenhouse scene as a small tool-mode machine: the seed bag, watering and hand toggles
 * set the current mode, and hovering a plant field applies that mode's action to it. SetSeed and
 * UpdateSeedBag let the seed bag move the scene into and out of seeding. On init, each plant field
 * component is paired by index with the saved field data held by the greenhouse manager.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class GreenHouseSceneController : OutdoorMiniGameInstance<GreenHouseSceneController>
{
    public SeedBagController seedBagController;
    public WateringCanAnimationController wateringController;

    [SerializeField]
    private UIToggle seedBagButton;

    [SerializeField]
    private UIToggle wateringButton;

    [SerializeField]
    private UIToggle handButton;

    [SerializeField]
    private MirynButton backButton;

    [SerializeField]
    private List<PlantFieldController> plantFieldComponent;

    private SeedBean currentSeed;

    private GreenHouseState greenHouseState;

    protected override void OnInit()
    {
        base.OnInit();
        EventDelegate.Add(wateringButton.onChange, OnClickWateringButton);
        EventDelegate.Add(seedBagButton.onChange, OnClickSeedButton);
        EventDelegate.Add(handButton.onChange, OnClickHandButton);
        // The back button loads the scene through its warp portal component.
        UIEventListener.Get(backButton.gameObject).onClick = (go) => { go.GetComponent<WarpPortalNpcController>().LoadScene(); };

        wateringController.DisableCollider();
        InitPlantField();
    }

    private void OnClickHandButton()
    {
        greenHouseState = GreenHouseState.Hand;
    }

    private void OnClickSeedButton()
    {
        // The bag toggle's new value decides both visibility and mode; closing the bag always
        // falls back to Hand rather than to the mode that was active before.
        if (seedBagButton.value)
        {
            seedBagController.Show();
            greenHouseState = GreenHouseState.OpenBag;
        }
        else
        {
            seedBagController.Hide();
            greenHouseState = GreenHouseState.Hand;
        }
    }

    private void OnClickWateringButton()
    {
        greenHouseState = wateringButton.value ? GreenHouseState.Watering : GreenHouseState.Hand;
        wateringController.enabled = wateringButton.value;

        // Only the bag panel is hidden here; the bag toggle keeps its current value.
        if (seedBagButton.value)
        {
            seedBagController.Hide();
        }
    }

    public void OnOverPlantField(BaseEventData data)
    {
        var pointerData = (PointerEventData)data;
        var overTileMap = pointerData.pointerEnter;
        // Only objects tagged "MiniGamePlantField" react, and the OpenBag mode falls through the
        // switch without doing anything.
        if (overTileMap.CompareTag("MiniGamePlantField"))
        {
            var plantFieldController = overTileMap.GetComponent<PlantFieldController>();
            switch (greenHouseState)
            {
                case GreenHouseState.Hand:
                    plantFieldController.Harvest();
                    break;
                case GreenHouseState.Seeding:
                    plantFieldController.Seed(currentSeed);
                    break;
                case GreenHouseState.Watering:
                    plantFieldController.Watering();
                    break;
            }
        }
    }

    public void SetSeed(SeedBean seed)
    {
        currentSeed = seed;
        // Deactivates the watering can's collider object and switches to Seeding, so later hovers
        // plant currentSeed.
        wateringController.colliderObject.SetActive(false);
        greenHouseState = GreenHouseState.Seeding;
    }

    public void UpdateSeedBag(SeedBean seed)
    {
        seedBagController.UpdateSeed(seed);
        // When the chosen seed runs out, the mode drops back to OpenBag, so hovering fields stops
        // planting it.
        if (seed.Amount <= 0)
        {
            greenHouseState = GreenHouseState.OpenBag;
        }
    }

    private void InitPlantField()
    {
        var plantFieldDataList = Main.GreenHouseManager.plantFieldList;

        // Components and saved data are paired by index, so the manager's list needs at least as
        // many entries as plantFieldComponent.
        for (int index = 0; index < plantFieldComponent.Count; index++)
        {
            plantFieldComponent[index].Init(plantFieldDataList[index]);
        }
    }

    private enum GreenHouseState
    {
        Hand,
        OpenBag,
        Seeding,
        Watering
    }
}
