/*
 * Shows one photo enlarged in a popup. Show fills the shared PhotoCell and grows it in with a
 * scale tween, and the back button shrinks it before the container is hidden. CloseBigPhoto hides
 * it at once with no tween.
 */
using UnityEngine;

public class BigPhotoController : MonoBehaviour
{
    [SerializeField]
    private GameObject container;

    [SerializeField]
    private AudioClip audioClip;
    [SerializeField]
    private PhotoCell cell;
    [SerializeField]
    private UIButton backButton;

    void Start()
    {
        EventDelegate.Add(backButton.onClick, Close);
    }

    public void Show(LocationBean photoData, bool isAnimate = false)
    {
        AnimateIn();
        cell.Init(photoData);
        if (isAnimate)
        {
            Main.JallalixSoundManager.PlaySound(audioClip);
            cell.ForceShow();
        }
    }

    void AnimateIn()
    {
        container.SetActive(true);
        // The scale starts at zero so that the 0.1 s tween grows the cell from nothing to full
        // size on every open.
        cell.transform.localScale = Vector3.zero;
        TweenScale.Begin(cell.gameObject, 0.1f, Vector3.one);
    }

    void Close()
    {
        // The container is hidden only when the shrink tween finishes, so the cell visibly scales
        // down first. oneShot drops the callback after it runs once, so a later grow tween on the
        // same cell can't hide the popup.
        EventDelegate onFinished = new EventDelegate(() =>
        {
            container.SetActive(false);
        });
        onFinished.oneShot = true;
        var scale = TweenScale.Begin(cell.gameObject, 0.1f, Vector3.zero);
        scale.AddOnFinished(onFinished);
    }

    public void CloseBigPhoto()
    {
        container.SetActive(false);
    }
}
