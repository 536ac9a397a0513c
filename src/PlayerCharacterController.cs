/*
 * Holds the player's costume and model objects; on Start it dresses the character in the saved
 * equipment, and it lets callers show or hide the body and clothing together.
 */
using UnityEngine;
using UnityEngine.AI;

public class PlayerCharacterController : MonoBehaviour
{
    public PlayerCostume playerCostume;
    public GameObject playerModel;
    public GameObject playerCloth;

    private void Start()
    {
        playerCostume.UpdatePlayerCostume();
    }

    public void SetActiveModel(bool isActive)
    {
        playerModel.SetActive(isActive);
        playerCloth.SetActive(isActive);
    }
}
