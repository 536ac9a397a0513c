// Stand-in for PixelCrushers.DialogueSystem.NGUI.NGUIFollowTarget: keeps the target it follows;
// nothing is drawn, so no screen position is computed.
using UnityEngine;

namespace PixelCrushers.DialogueSystem.NGUI
{
    public class NGUIFollowTarget : MonoBehaviour
    {
        public Transform target;
    }
}
