// Stand-in for NGUI's UISlider: a progress bar the player can drag (the value is set directly here).
public class UISlider : UIProgressBar
{
}
