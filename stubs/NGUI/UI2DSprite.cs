// Stand-in for NGUI's UI2DSprite: a widget showing a Unity Sprite; keeps the sprite, draws nothing.
using UnityEngine;

public class UI2DSprite : UIBasicSprite
{
    [SerializeField] private Sprite mSprite;

    public Sprite sprite2D
    {
        get { return mSprite; }
        set { mSprite = value; }
    }

    /// <summary>Sizes the widget to the sprite's own size.</summary>
    public override void MakePixelPerfect()
    {
        if (mSprite != null)
        {
            SetSize(Mathf.RoundToInt(mSprite.rect.width), Mathf.RoundToInt(mSprite.rect.height));
        }
    }

    /// <summary>Nothing to compute without geometry; the size is already kept by the widget.</summary>
    public void CalculateBounds()
    {
    }
}
