/*
 * Puts a random news billboard texture on this mesh once the game setup and then the news pod
 * setup have finished. When the chosen billboard has no texture, it falls back to a random default
 * billboard.
 */
using UniRx;
using UnityEngine;

public class BillBoardController : MonoBehaviour
{
    private GalleryBean galleryBean;

    [SerializeField]
    MeshRenderer meshRender;

    // Use this for initialization
    void Start()
    {
        Main.WaitSetupFinishObservable()
            .ContinueWith(_ => Main.NewsManager.WaitFinishNewsPodSetupObservable())
            .Subscribe(newsPod =>
            {
                Init();                
            })
            .AddTo(this);
    }

    void Init() {
        galleryBean = Main.NewsManager.GetRandomBillboard();

        if (galleryBean.texture2D != null)
        {
            SetTexture(galleryBean.texture2D);
        }
        else {
            GalleryBean bean = Main.NewsManager.GetRandomDefaultBillboard();
            SetTexture(bean.texture2D);
        }
    }

    public void SetTexture(Texture2D texture)
    {
        // Reading material gives this renderer its own material instance, so other renderers
        // sharing the material stay unchanged.
        meshRender.material.mainTexture = texture;
    }
}
