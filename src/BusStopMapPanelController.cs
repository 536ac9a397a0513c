/*
 * Picks a bus destination on the town map. It marks the current scene, hides that scene's button
 * and wires every other location button to Select. Select calls the bus through the owning
 * BusStopController and closes the map.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;

public class BusStopMapPanelController : MonoBehaviour
{
    [SerializeField]
    TownMapController townMap;

    BusStopController ctrl;

    public void Open(BusStopController ctrl)
    {
        this.ctrl = ctrl;

        townMap.Open();

        SceneType currentSceneType = Main.NavigationManager.GetActiveScene();
        // Find returns null if no button matches the active scene, and the next line then throws.
        LocationComponent currentScene = townMap.locationButtonList.Find(x => x.TargetScene == currentSceneType);
        townMap.CurrentLocation.transform.localPosition = currentScene.transform.localPosition;
        currentScene.gameObject.SetActive(false);

        List<LocationComponent> clonedLocationButtonList = new List<LocationComponent>(townMap.locationButtonList);
        clonedLocationButtonList.Remove(currentScene);

        clonedLocationButtonList.ForEach(x => {
            x.clickAction = () => {Select(x.TargetScene); };
        });

        townMap.closeCallback = () =>
        {
            // Closing the map shows the main UI panel again.
            Main.UIManager.SetActiveMainUIPanel(true);
        };

        Main.NavigationManager.OnBeforeSceneUnload += () =>
        {
            townMap.Close();
        };
    }

    public void Select(SceneType targetScene)
    {
        ctrl.CallBus(targetScene);

        townMap.Close();
    }
}
