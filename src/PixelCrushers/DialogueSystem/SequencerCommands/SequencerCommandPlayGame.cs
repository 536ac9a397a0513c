using PixelCrushers.DialogueSystem;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// Sequencer command (PlayGame) that starts rock-paper-scissors
    /// with the listener's NpcController.
    /// </summary>
    public class SequencerCommandPlayGame : SequencerCommand
    {

        public void Start()
        {
            var npcController = Sequencer.Listener.GetComponent<NpcController>();
            Main.UIManager.playGamePanelController.PlayAnimationPlayGame(npcController);
            // The command ends in the same frame it starts; the game runs on in its panel.
            Stop();
        }
    }
}
