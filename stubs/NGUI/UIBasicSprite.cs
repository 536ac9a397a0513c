// Stand-in for NGUI's UIBasicSprite: the base of sprite and texture widgets.
public abstract class UIBasicSprite : UIWidget
{
}
