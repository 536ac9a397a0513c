// Stand-in for NGUI's UIRect: the common base of widgets and panels (an alpha that tweens can set).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}
