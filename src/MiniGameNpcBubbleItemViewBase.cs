/*
 * Shows one bubble item by putting the bean's sprite on the icon, sizing it to the sprite's pixels
 * and refreshing its bounds; subclasses may extend Draw.
 */
using UnityEngine;

public class MiniGameNpcBubbleItemViewBase : MonoBehaviour
{
    [SerializeField]
    UI2DSprite spriteIcon;

    public virtual void Draw(MiniGameNpcBubbleViewBean miniGameNpcBubbleViewBean)
    {
        spriteIcon.sprite2D = miniGameNpcBubbleViewBean.Sprite;
        spriteIcon.MakePixelPerfect();
        spriteIcon.CalculateBounds();
    }
}
