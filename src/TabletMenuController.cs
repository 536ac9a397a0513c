/*
 * Drives the tablet menu: Clicked flips isToggle and animates the menu open or shut, and each
 * button opens the app tied to its TabletButton type. Opening scales the background up, then
 * springs each button from its fromPos to its toPos. Closing springs the buttons back and squashes
 * the background flat. An open menu is closed before a scene unloads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TabletMenuController : MonoBehaviour
{
    /// <summary>
    /// True while the menu is open. Open and Close only animate, so this field alone records the
    /// state.
    /// </summary>
    private bool isToggle;

    public List<UIButton> buttons;
    public UIPanel panel;
    public UIGrid grid;

    public GameObject bg;

    public ContactController contactController;
    public TownMapController townmapController;
    public ColumnPanelController columnController;
    public PhotoController photoController;
    public NewsPanelController newsPanelController;
    
    void Start ()
    {
        buttons.ForEach(button =>
        {
            EventDelegate.Add(button.onClick, () => { OnClicked(button); });
        });

        // This handler is registered once in Start, so an open menu is shut before every scene
        // unload.
        Main.NavigationManager.OnBeforeSceneUnload += () =>
        {
            ClosePanel();
        };
    }

    public void OnClicked(UIButton button)
    {
        var tabletButton = button.GetComponent<TabletButton>();
        OpenPanel(tabletButton.buttonType);
        // Every app pauses the game but Message, which opens nothing that would resume it.
        if (tabletButton.buttonType != TabletButtonType.Message)
        {
            Time.timeScale = 0;
        }
    }

    public void OpenPanel(TabletButtonType buttonType)
    {
        switch (buttonType)
        {
            case TabletButtonType.Todo:
                Main.UIManager.generalRoot.gameObject.SetActive(false);
                Main.UIManager.questLogController.questLogPanel.Open();
                break;

            case TabletButtonType.Map:
                townmapController.OpenFromTablet();
                break;

            case TabletButtonType.Message:
                break;

            case TabletButtonType.Column:
                columnController.Init();
                break;

            case TabletButtonType.Photo:
                photoController.Init();
                break;

            case TabletButtonType.Contact:
                contactController.Init();
                break;

            case TabletButtonType.News:
                newsPanelController.Init();
                break;

            default:
                // Any value outside the listed cases throws.
                throw new ArgumentOutOfRangeException();
        }
    }

    public void Clicked()
    {
        isToggle = !isToggle;
        Reposition();
    }

    public void ClosePanel()
    {
        // Returns early when the menu is already closed, so no close animation plays.
        if (!isToggle) return;
        isToggle = false;
        Close();
    }

    public void Reposition()
    {
        if (isToggle) Open(); else Close();
    }

    private void Open()
    {
        bg.transform.localScale = Vector3.zero;
        // The panel stays invisible while the background grows, and the buttons appear only after
        // the 0.2 s scale finishes.
        panel.alpha = 0;

        EventDelegate onFinish = new EventDelegate(() =>
        {
            panel.alpha = 1;
            buttons.ForEach(x =>
            {
                var componet = x.GetComponent<TabletComponet>();
                Vector3 toPos = componet.toPos;
                x.transform.localPosition = componet.fromPos;
                // Each button jumps to fromPos and springs to toPos with strength 10.
                SpringPosition.Begin(x.gameObject, toPos, 10);
            });
        });

        TweenScale.Begin(bg, 0.2f, Vector3.one).AddOnFinished(onFinish);
    }

    private void Close()
    {
        buttons.ForEach(x =>
        {
            var componet = x.GetComponent<TabletComponet>();
            Vector3 fromPos = componet.fromPos;
            x.transform.localPosition = componet.toPos;
            SpringPosition.Begin(x.gameObject, fromPos, 10);
        });

        // The background starts fully shown, shrinks to zero width over 0.2 s, and the panel then
        // goes transparent.
        panel.alpha = 1;
        bg.transform.localScale = Vector3.one;

        EventDelegate onFinish = new EventDelegate(() =>
        {
            panel.alpha = 0;
        });
        TweenScale.Begin(bg, 0.2f, new Vector3(0, 1, 1)).AddOnFinished(onFinish);
    }
}
