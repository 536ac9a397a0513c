/*
 * Lets an NPC follow a target. Hook adds a NpcFollowController if none is assigned and starts
 * following. StopHook clears the chase target.
 */
using UnityEngine;

public class NpcFollowBehaviour : MonoBehaviour, IFollower {
  [SerializeField]
  private NpcFollowController npcFollowPlayer;

  public void Hook(GameObject subscriber) {
    if (!npcFollowPlayer) {
      npcFollowPlayer = gameObject.AddComponent<NpcFollowController>();
    }
    npcFollowPlayer.StartFollow(subscriber);
  }

  public void StopHook() {
    npcFollowPlayer.targetToChase = null;
  }
}
