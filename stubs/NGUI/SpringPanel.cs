// Stand-in for NGUI's SpringPanel: only its finish callback type, used by UICenterOnChild.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();
}
