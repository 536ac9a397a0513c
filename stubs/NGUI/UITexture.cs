// Stand-in for NGUI's UITexture: a widget showing a texture; keeps the texture and its UV rectangle.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] private Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public Rect uvRect
    {
        get { return mRect; }
        set { mRect = value; }
    }
}
