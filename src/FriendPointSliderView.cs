/*
 * Draws friend points on one slider by swapping its foreground sprite. The positive sprite fills
 * left to right and the negative sprite fills right to left, so both grow out from the same side
 * as the value rises.
 */
using UnityEngine;
[RequireComponent(typeof(UISlider))]
public class FriendPointSliderView : MonoBehaviour {

    [SerializeField]
    private UI2DSprite positiveSprite;
    [SerializeField]
    private UI2DSprite negativeSprite;

    public UISlider slider;

    public void DrawPositiveBar(float val) {
        negativeSprite.gameObject.SetActive(false);
        positiveSprite.gameObject.SetActive(true);
        // The foreground widget must be set before the value so that the slider fills the sprite
        // now visible.
        slider.foregroundWidget = positiveSprite;
        slider.fillDirection = UIProgressBar.FillDirection.LeftToRight;

        slider.value = val;
    }

    public void DrawNegativeBar(float val) {
        positiveSprite.gameObject.SetActive(false);
        negativeSprite.gameObject.SetActive(true);
        slider.foregroundWidget = negativeSprite;
        slider.fillDirection = UIProgressBar.FillDirection.RightToLeft;

        slider.value = val;
    }
}
