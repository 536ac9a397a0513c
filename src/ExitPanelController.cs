/*
 * Toggles the exit confirmation panel when Escape is pressed, unless the active scene is in the
 * ignore list or a scene fade is running. ToggleExitConfirmPanel, which CancelExit also calls,
 * does nothing while the dialog panel is active.
 */
using System.Collections.Generic;
using UnityEngine;
public class ExitPanelController : MonoBehaviour {

    [SerializeField]
    private GameObject exitConfirmContainerGameObject;
    [SerializeField]
    private List<SceneType> ignoreScene;
    [SerializeField]
    private GameObject dialogPanel;

    private void Update() {
        // Escape is polled every frame because GetKeyDown is true only on the frame the key goes
        // down.
        CheckToToggleExitPanel();
    }

    private void CheckToToggleExitPanel() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            SceneType nowActiveScene = Main.NavigationManager.GetActiveScene();
            bool isAnotherScene = !ignoreScene.Contains(nowActiveScene);
            bool notFading = !Main.NavigationManager.IsSceneFading;

            var isToggleExitPanel = isAnotherScene && notFading;

            if (isToggleExitPanel) {
                ToggleExitConfirmPanel();
            }
        }
    }

    public void ToggleExitConfirmPanel() {
        // An open dialog panel blocks the toggle, so the exit panel cannot open or close over it.
        if (!dialogPanel.activeSelf) {
            exitConfirmContainerGameObject.SetActive(!exitConfirmContainerGameObject.activeSelf);
        }
    }
}
