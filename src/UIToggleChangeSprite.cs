/*
 * Shows the on or off sprite according to the toggle's value. The button is optional, and the
 * sprite widget is resized to the sprite's native size.
 */
using UnityEngine;

public class UIToggleChangeSprite : MonoBehaviour
{
	[SerializeField] Sprite OnSprite;
    [SerializeField] Sprite OffSprite;
	[SerializeField] UI2DSprite ui2DSprite;

	[SerializeField] UIToggle uiToggle;
	[SerializeField] UIButton button;

	public void UpdateSprite()
	{
		if (this.button != null)
		{
			this.button.normalSprite2D = this.uiToggle.value ? OnSprite : OffSprite;
		}

		this.ui2DSprite.sprite2D = this.uiToggle.value ? OnSprite : OffSprite;
		this.ui2DSprite.MakePixelPerfect();
	}
}
