/*
 * Each call flips a debug flag, switching between the configured movement multiplier with
 * acceleration 100 and the defaults 1 and 40.
 */
using UnityEngine;

public class DebugSpeedButtonController : MonoBehaviour {

    [SerializeField]
    private float speed;

    bool isDebug;
    
    public void IncreaseSpeed() {
        isDebug = !isDebug;
        Main.CharacterManager.DebugMovementSpeedMultiply.Value = !isDebug ? 1 : speed;
        Main.CharacterManager.PlayerMovement.agent.acceleration = !isDebug ? 40 : 100;
    }
}
