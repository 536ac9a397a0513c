/*
 * Shows and hides the town map with a horizontal scale tween and hides the main UI while it is
 * open. Opening from the tablet also moves a current-location marker into the grid of the button
 * for the active scene. If an NPC has a map location, its portrait is shown in that location's
 * grid. Closing tweens the widget shut, then restores the main UI and runs the close callback
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

public class TownMapController : MonoBehaviour
{
    [SerializeField]
    private GameObject close;

    [SerializeField]
    private GameObject widget;

    public List<LocationComponent> locationButtonList;

    [SerializeField]
    private GameObject currentLocation;

    [SerializeField]
    private UI2DSprite npcIcon;

    public System.Action closeCallback;

    public GameObject CurrentLocation { get { return currentLocation; } }

    public void Open()
    {
        close.SetActive(false);
        // Starts collapsed on x so the tween grows it to full width in 0.2 seconds; the close
        // button appears only when the tween finishes, so it can't be pressed during the
        // animation.
        widget.transform.localScale = new Vector3(0, 1, 1);
        TweenScale tween = TweenScale.Begin(widget, 0.2f, Vector3.one);
        EventDelegate onFinish = new EventDelegate(() => {
            close.SetActive(true);
        });
        tween.AddOnFinished(onFinish);
        tween.steeperCurves = true;
        SetActivePanel(false);

        // Assigned with = rather than +=, so repeated opens don't stack handlers.
        UIEventListener.Get(close).onClick = (obj) =>
        {
            Close();
        };
    }

    /// <summary>
    /// npcBean may be null, in which case only the current-location marker is updated.
    /// </summary>
    public void OpenFromTablet(NpcBean npcBean = null)
    {
        Open();
        SetLocator(npcBean);
    }

    private void SetLocator(NpcBean npcBean)
    {
        var currentSceneType = Main.NavigationManager.GetActiveScene();
        // Find returns null when no button targets the active scene, and the marker is then left
        // where it was.
        var currentLocationButton = locationButtonList.Find(x => x.TargetScene == currentSceneType);
        if (currentLocationButton)
        {
            CurrentLocation.transform.parent = currentLocationButton.Grid.transform;
            CurrentLocation.transform.localScale = Vector3.one;
            currentLocationButton.Grid.Reposition();
        }

        // With a null NPC the portrait is hidden.
        var isNpcHaveMap = npcBean.IsNotNull();
        // "-" marks a location without a map
        var isLocationAvailable = isNpcHaveMap && npcBean.CurrentMapLocationConditionBean.MapLocationBean.Location != "-";
        npcIcon.gameObject.SetActive(isLocationAvailable);
        if (isLocationAvailable)
        {
            npcIcon.sprite2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(string.Concat("portrait_", npcBean.Name.ToLower()));
            // The location text is parsed as a SceneType name, and the portrait moves into the
            // grid of the button targeting that scene.
            var npcScene = EnumUtil.ConvertToEnum<SceneType>(npcBean.CurrentMapLocationConditionBean.MapLocationBean.Location);
            var targetLocation = locationButtonList.Find(x => x.TargetScene == npcScene);
            npcIcon.transform.parent = targetLocation.Grid.transform;
            npcIcon.transform.localScale = Vector3.one;
            // Fades the portrait in with its attached TweenAlpha.
            npcIcon.gameObject.GetComponent<TweenAlpha>().PlayForward();
            targetLocation.Grid.Reposition();
        }
    }

    public void Close()
    {
        close.SetActive(false);
        EventDelegate onFinish = new EventDelegate(() => {
            SetActivePanel(true);

            if (closeCallback.IsNotNull())
            {
                closeCallback();
                closeCallback = null;
            }
        });
        // The finish handler runs a single time, and the callback is cleared after use, so it
        // fires once per assignment.
        onFinish.oneShot = true;
        TweenScale tween = TweenScale.Begin(widget, 0.2f, new Vector3(0, 1, 1));
        tween.steeperCurves = true;
        tween.AddOnFinished(onFinish);
        // Restores normal time scale when the map closes.
        Time.timeScale = 1;
    }

    private void SetActivePanel(bool isActive)
    {
        Main.UIManager.SetActiveMainUIPanel(isActive);
        Main.UIManager.generalRoot.barkPanel.SetActive(isActive);
        // The widget is active exactly when the main UI panel and bark panel are hidden.
        widget.SetActive(!isActive);
    }
}
