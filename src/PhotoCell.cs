/*
 * Displays one photo entry. Init stores the data, loads the sprite by its Path and sets the
 * localized title and author. Unavailable photos get an invisible image. ForceShow plays a reveal
 * in which the image fades in while the mask fades out.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class PhotoCell : MonoBehaviour
{
    [SerializeField]
    private UILabel title;

    [SerializeField]
    private UILabel author;

    [SerializeField]
    private UI2DSprite image;
    [SerializeField]
    private UI2DSprite mask;

    public LocationBean photoData;

    public void Init(LocationBean data)
    {
        photoData = data;
        image.sprite2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(data.Path);
        SetText();
        if (!data.IsAvailable)
        {
            SetImageAlphaAndFill(0);
        }
        else
        {
            SetImageAlphaAndFill(1);
        }
    }

    public void ForceShow()
    {
        // The image starts transparent and the mask starts opaque. Both then tween over 1 second:
        // the mask to alpha 0 and the image to alpha 1, with no delay.
        SetImageAlphaAndFill(0);
        mask.alpha = 1;
        TweenAlpha.Begin(mask.gameObject, 1, 0, 0);
        TweenAlpha.Begin(image.gameObject, 1, 1, 0);
        SetText();
    }

    void SetImageAlphaAndFill(float val)
    {
        image.alpha = val;
    }

    void SetText()
    {
        title.text = DialogueManager.GetLocalizedText(photoData.Title);
        author.text = DialogueManager.GetLocalizedText(photoData.Author);
    }
}
