using PixelCrushers.DialogueSystem;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// Sequencer command (AddFriendPoint value) that adds friend points
    /// for the player through the listener's friend point behaviour.
    /// </summary>
    public class SequencerCommandAddFriendPoint : SequencerCommand
    {

        public void Start()
        {
            // The parameter is passed on as the raw string.
            var friendPoint = GetParameter(0);
            Sequencer.Listener.GetComponent<FriendPointBehaviour>().AddFriendPointForPlayer(friendPoint);
            // The command ends in the same frame it starts.
            Stop();
        }
    }
}
