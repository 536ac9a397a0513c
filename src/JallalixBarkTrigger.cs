/*
 * Shows a bark on the bus stop bark panel at a locator, and the bark's callback opens the bus stop
 * UI. The barkType mode decides when the bark fires: at Start, on entering a trigger (cleared
 * again on exit), or only when Init is called from outside.
 */
using UnityEngine;

public class JallalixBarkTrigger : MonoBehaviour {
    public BarkType barkType;
    public GameObject barkLocator;
    public BusStopController busStopController;

    public enum BarkType {
        OnInit,
        OnStart,
        OnTriggerEnter
    }

    void Start() {
        if (barkType == BarkType.OnStart) { Bark(); }
    }

    /// <summary>
    /// Any collider entering the trigger fires the bark, since the collider is not checked.
    /// </summary>
    void OnTriggerEnter(Collider col) {
        if (barkType == BarkType.OnTriggerEnter) { Bark(); }
    }

    void OnTriggerExit(Collider other) {
        if (barkType == BarkType.OnTriggerEnter) {
            // Leaving the trigger clears the bark panel, and only in OnTriggerEnter mode.
            Main.UIManager.generalRoot.barkPanel.GetComponent<BusStopBarkController>().Clear();
        }
    }

    public void Init() {
        if (barkType == BarkType.OnInit) {
            Bark();
        }
    }

    void Bark() {
        Main.UIManager.generalRoot.barkPanel.GetComponent<BusStopBarkController>().ShowBark(barkLocator, () => {
            busStopController.OpenUI();
        });
    }
}
