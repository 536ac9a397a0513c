/*
 * Opens the debug panel after five clicks on this object, and the back button closes it and resets
 * the count.
 */
using UnityEngine;
public class DebugPanelOpener : MonoBehaviour {
    [SerializeField]
    private DebugPanelController debugPanel;
    [SerializeField]
    private UIButton backButton;

    private int touchCount;

    private void Start() {
        EventDelegate.Add(backButton.onClick, () => {
            CloseDebugPanel();
        });
    }

    private void OnClick () {
        // The counter increments before the comparison, so the fifth click opens the panel and
        // starts the count again.
        if ((touchCount += 1) >= 5) {
            debugPanel.OpenDebugPanel();
            touchCount = 0;
        }
    }

    private void CloseDebugPanel() {
        debugPanel.CloseDebugPanel();
        touchCount = 0;
    }
}
