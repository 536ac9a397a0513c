/*
 * Shows or hides the debug container, first from DebugManager's flag and then every update
 * whenever the Lua variable isDebug changes.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class DebugLabelController : MonoBehaviour {

    [SerializeField]
    private GameObject debugContainer;

    public void Start() {
        ShowDebugUI(Main.DebugManager.IsDebug);
        // The observer keeps the container in step with the Lua variable while dialogue scripts
        // change it.
        DialogueManager.AddLuaObserver("Variable['isDebug']", LuaWatchFrequency.EveryUpdate, OnIsDebugChanged);
    }

    private void OnIsDebugChanged(LuaWatchItem luaWatchItem, Lua.Result newValue) {
        ShowDebugUI(newValue.AsBool);
    }

    public void ShowDebugUI(bool isActive) {
        debugContainer.SetActive(isActive);
    }
}
