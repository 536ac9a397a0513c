/*
 * Clicking sends this button's serialized number to the debug panel as one key press.
 */
using UnityEngine;
public class InputNumDebugButton : MonoBehaviour {

    [SerializeField]
    private DebugPanelController debugController;
    [SerializeField]
    private int num;

    private void OnClick () {
        debugController.InputNum(num);
    }
}
