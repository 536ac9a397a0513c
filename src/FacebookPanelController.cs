/*
 * Shows a confirmation panel for an external web page. OK closes the panel and opens the page in
 * the browser, and Cancel only closes it. The ignoreScene list is serialized but not read here.
 */
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UniRx;
public class FacebookPanelController : MonoBehaviour {

    [SerializeField]
    private GameObject facebookConfirmContainerGameObject;
    [SerializeField]
    private List<SceneType> ignoreScene;
    [SerializeField]
    private UIButton okButton;
    [SerializeField]
    private UIButton cancelButton;

    void Start() {
        EventDelegate.Add(okButton.onClick, () => {
            ToggleFacebookConfirmPanel();
            // The panel is toggled before the page opens, so it is already closed when the app
            // returns.
            Application.OpenURL("https://www.facebook.com/ExampleGamePage/");
        });
        EventDelegate.Add(cancelButton.onClick, () => {
            ToggleFacebookConfirmPanel();
        });
    }

    public void ToggleFacebookConfirmPanel() {
        facebookConfirmContainerGameObject.SetActive(!facebookConfirmContainerGameObject.activeSelf);
    }
}
