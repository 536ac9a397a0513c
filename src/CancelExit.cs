/*
 * Clicking toggles the exit confirmation panel through the assigned ExitPanelController.
 */
using UnityEngine;
public class CancelExit : MonoBehaviour {

    [SerializeField]
    private ExitPanelController exitPanelController;

    void OnClick () {
        exitPanelController.ToggleExitConfirmPanel();
    }
}
