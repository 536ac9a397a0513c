/*
 * Holds the last NPC mini-game behaviour and the friend points received; Clear resets both.
 */
using UnityEngine;

public class MiniGameManager : MonoBehaviour
{
    public NpcMiniGameBehaviourBean LastNpcMiniGameBehaviourBean { get; set; }
    public int FriendPointReceived { get; set; }

    public void Clear()
    {
        LastNpcMiniGameBehaviourBean = null;
        FriendPointReceived = 0;
    }
}
