/*
 * Stages conversation camera shots. SetTarget records the NPC being talked to. LookAt moves the
 * camera to a close-up anchor on a chosen object and turns off following, and CancelLook returns
 * to following. The cull methods switch which models are visible, and they read the stored NPC, so
 * SetTarget must run before either one.
 */
using UnityEngine;

public class CameraSequenceController : MonoBehaviour
{
    public CameraAngleController cameraAngle;
    GameObject npc;
    public void SetTarget(GameObject npc)
    {        
        Main.CharacterManager.CurrentConversantNpcGameObject = npc;
        this.npc = npc;
    }

    public void CullPlayer()
    {
        Culling(false);
    }

    public void CullNpc()
    {
        Culling(true);
    }

    /// <summary>
    /// True hides the player and followers and shows the NPC's avatar; false does the reverse. An
    /// NPC without an NpcController keeps its avatar as it is.
    /// </summary>
    void Culling(bool isCullNpc)
    {
        Main.PlayerManager.PlayerCharacterController.SetActiveModel(!isCullNpc);
        Main.CharacterManager.SetActiveModelNpcFollower(!isCullNpc);
        NpcController npcController = npc.GetComponent<NpcController>();
        if (npcController)
        {
            npcController.SetActiveAvatarMesh(isCullNpc);
        }
    }

    public void LookAt(GameObject go)
    {
        cameraAngle.transform.parent = go.transform;
        
        cameraAngle.transform.localPosition = Vector3.zero;
        cameraAngle.transform.localRotation = Quaternion.identity;
        Transform target;
        target = cameraAngle.closeUp;
        transform.position = target.position;
        transform.rotation = target.rotation;

        // Turned off so its LateUpdate does not pull the camera back to the player.
        GetComponent<CameraController>().enabled = false;
    }

    public void CancelLook()
    {
        CameraController cameraController = GetComponent<CameraController>();
        cameraController.enabled = true;
        transform.position = cameraController.cameraRef.localPosition;
        transform.rotation = cameraController.cameraRef.localRotation;
        cameraAngle.transform.parent = transform;
    }
}
