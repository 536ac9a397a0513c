// Stand-in for PixelCrushers.DialogueSystem.NGUI.NGUIQuestTemplate: one quest's entry in the
// quest log window (its heading holds the quest's name).
using UnityEngine;

namespace PixelCrushers.DialogueSystem.NGUI
{
    public class NGUIQuestTemplate : MonoBehaviour
    {
        public UILabel heading;
        public UILabel description;
    }
}
