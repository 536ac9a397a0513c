/*
 * Indoor scene that, after the inherited setup, hides the main UI and sets the glow colour of
 * emission-tagged objects to black.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityOfHopeSceneController : IndoorSceneInstance<CityOfHopeSceneController>
{
    public override void Init()
    {
        base.Init();

        Main.UIManager.SetActiveMainUIPanel(false);

        var lightObjects = new List<GameObject>(GameObject.FindGameObjectsWithTag("EmissionObject"));
        ChangeMaterialAmbient(lightObjects, Color.black);
    }
}
