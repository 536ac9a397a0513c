// Stand-in for NGUI's UIScrollView: a scrolled area; there is no dragging, so it only keeps the
// momentum it is given and its centring helper.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    /// <summary>The UICenterOnChild under this view (it registers itself when enabled).</summary>
    public UICenterOnChild centerOnChild { get; set; }

    public Vector3 currentMomentum { get; set; }

    /// <summary>Back to the start of the content: stops the momentum (nothing is scrolled).</summary>
    public void ResetPosition()
    {
        currentMomentum = Vector3.zero;
    }
}
