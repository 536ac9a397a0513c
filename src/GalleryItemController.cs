/*
 * Shows one gallery page. Init stores the bean and the page's position, then shows the bean's
 * cached texture or downloads the image when none is cached yet.
 */
using UnityEngine;
using UniRx;
using System;

public class GalleryItemController : MonoBehaviour
{
    [SerializeField]
    private UI2DSprite uiSprite2D;
    public int Index { get; private set; }
    public GalleryBean GalleryBean { get; private set; }

    public void Init(GalleryBean galleryBean, int index)
    {
        GalleryBean = galleryBean;
        Index = index;

        if(GalleryBean.texture2D != null)
        {
            SetUISprite2D(GalleryBean.texture2D);
        }
        else
        {
            LoadImage();
        }
    }

    void LoadImage()
    {
        // The request is retried on error, and the whole retried sequence is bounded by the
        // default timeout. Errors are only logged and the sprite stays empty. AddTo ties the
        // subscription to this component, so it is disposed when the object is destroyed.
        ObservableWWW.GetWWW(GalleryBean.ImageUrl())
                     .Retry(3)
                     .Timeout(MirynConstants.defaultTimeoutTimeSpan)
                     .Subscribe(
                         (www) =>
                         {
                             // Cached on the bean, so a later Init with the same bean skips the
                             // download.
                             GalleryBean.texture2D = www.texture;
                             SetUISprite2D(GalleryBean.texture2D);
                         },
                         (ex) =>
                         {
                             Debug.LogError(ex);
                         }
                         ).AddTo(this);
    }

    void SetUISprite2D(Texture2D texture2D)
    {
        // Uses the full texture rect with a zero pivot, which is the bottom-left corner.
        Sprite sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), Vector2.zero);
        uiSprite2D.sprite2D = sprite;
    }
}
