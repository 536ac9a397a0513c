/*
 * Bedroom scene that loads the bedroom sprite sheets on Awake. Once the inherited initialisation
 * has run, it asks the tutorial starter whether to begin a tutorial.
 */
using UnityEngine;

public class PlayerBedRoomSceneController : IndoorSceneInstance<PlayerBedRoomSceneController>
{
    public GameObject tutorialcontroller;

    protected override void Awake()
    {
        base.Awake();
        MonoInstance<SpriteSheetManager>.Instance.Init("BedRoom");
    }

    protected override void OnInit()
    {
        base.OnInit();
        tutorialcontroller.GetComponent<TutorialStarterComponent>().CheckTutorial();
    }
}
