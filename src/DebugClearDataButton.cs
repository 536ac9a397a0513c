/*
 * Clicking resets the saved data through SaveManager.
 */
using UnityEngine;

public class DebugClearDataButton : MonoBehaviour {

    private void OnClick () {
        Main.SaveManager.Reset();
    }
}
