/*
 * Tints the customer flower's material. It either sets the color directly or tweens it to white
 * over durationTweenColor with easeColor and then calls back.
 */
using DG.Tweening;
using UnityEngine;

public class MiniGameFlowerCustomerView : MonoBehaviour
{
    [SerializeField]
    private Material mat;
    [SerializeField]
    private Renderer rendererFlower;
    [SerializeField]
    private float durationTweenColor;
    [SerializeField]
    private Ease easeColor;

    private Material FlowerMat;

    private void Start()
    {
        // Renderer.material returns this renderer's own material instance, so the tint stays on
        // this flower. Start must run before SetColor.
        FlowerMat = rendererFlower.material;
        SetColorToWhite();
    }

    public void SetColor(Color color)
    {
        FlowerMat.color = color;
    }

    public void ClearColor(System.Action doOnWhite)
    {
        FlowerMat.DOColor(Color.white, durationTweenColor).SetEase(easeColor).OnComplete(() =>
        {
            doOnWhite();
        });
    }

    public void SetColorToWhite()
    {
        FlowerMat.color = Color.white;
    }
}
