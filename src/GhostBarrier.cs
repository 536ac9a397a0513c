/*
 * Barrier that stays active only while the GhostBarrier buff is held. It halts a ghost inside its
 * trigger and slows the player to speedSlowFromGhost while the ghost is there. When the ghost
 * leaves, the ghost resumes and the player speed goes back to 1. Awake and OnDisable also reset
 * the ghost and the player speed.
 */
using UnityEngine;
using UniRx;

public class GhostBarrier : MonoBehaviour
{
    [SerializeField]
    private float speedSlowFromGhost;
    private void Awake()
    {
        SetGhostToDefault();
        SetPlayerSpeed(1);

        var isHasBuff = Main.BuffManager.BuffBeanDict[BuffType.GhostBarrier].IsHave;
        // The resets above run first, so the player is back at speed 1 even when the barrier turns
        // itself off here.
        gameObject.SetActive(isHasBuff);
    }

    private void OnDisable()
    {
        SetGhostToDefault();
        SetPlayerSpeed(1);
    }

    void OnTriggerEnter(Collider col)
    {
        var isGhost = IsGhost(col);
        if (isGhost)
        {
            var ghostController = col.GetComponent<GhostController>();
            ghostController.stop = true;
            SetPlayerSpeed(speedSlowFromGhost);
        }
    }

    void OnTriggerExit(Collider col)
    {
        var isGhost = IsGhost(col);
        if (isGhost)
        {
            var ghostController = col.GetComponent<GhostController>();
            ghostController.stop = false;
            SetPlayerSpeed(1);
        }
    }

    private bool IsGhost(Collider col)
    {
        return col.CompareTag("Ghost");
    }

    public void SetGhostToDefault()
    {
        // Deferred until Main finishes setup. Only the first object found with the Ghost tag is
        // reset and toggled.
        Main.WaitSetupFinishObservable().Subscribe(_ =>
        {
            var ghostObject = GameObject.FindGameObjectWithTag("Ghost");
            if (ghostObject != null)
            {
                var ghostCtr = ghostObject.GetComponent<GhostController>();
                ghostCtr.stop = false;
                ghostCtr.ToggleActive();
            }
        });
    }

    public void SetPlayerSpeed(float speed)
    {
        // The value is stored on CharacterManager before TriggerMovementSpeed is called.
        Main.CharacterManager.speedFromGhost = speed;
        Main.CharacterManager.TriggerMovementSpeed();
    }
}
