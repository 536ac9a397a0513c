/*
 * Shows or hides the assigned avatar mesh object on request.
 */
using UnityEngine;

public class AvatarComponent : MonoBehaviour {
    public GameObject avatarMesh;

    public void SetActiveAvatarMesh(bool isActive) {
        avatarMesh.SetActive(isActive);
    }
}
