using UnityEngine;

/// <summary>
/// The shared tutorial dialog: shows one tutorial's picture in the current language and runs that
/// tutorial's OnCloseButton when it is closed.
/// </summary>
public class TutorialViewController : MonoBehaviour
{
    [SerializeField]
    private UI2DSprite picture;

    [SerializeField]
    private UIButton closeButton;

    private TutorialBean tutorialBean;

    private void Awake()
    {
        EventDelegate.Add(closeButton.onClick, Close);
    }

    /// <summary>
    /// Opening while shown replaces the tutorial, so only the last one's callback runs on close.
    /// </summary>
    public void Open(TutorialBean tutorialBean)
    {
        this.tutorialBean = tutorialBean;
        picture.sprite2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(tutorialBean.PicturePath + "_" + Main.LocalizationManager.CurrentLanguage);
        gameObject.SetActive(true);
    }

    private void Close()
    {
        gameObject.SetActive(false);

        if (tutorialBean.OnCloseButton != null)
        {
            tutorialBean.OnCloseButton();
        }
    }
}
