/*
 * Controls the customer's flower: its color type is stored on the flower component, its tint is
 * set through the view, its start position is restored on ResetPosition, and it can be cleared
 * back to white. isTweenWhite stays true while a tweened clear runs, and the flower group click
 * handler ignores clicks while it is set.
 */
using System;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class MiniGameFlowerCustomerController : MonoBehaviour
{
    [SerializeField]
    private MiniGameFlowerCustomerView flowerCustomerView;
    [SerializeField]
    private MiniGameFlowerComponent flowerComponent;

    private Vector3 originPosition;
    public bool isTweenWhite = false;

    private void Start()
    {
        // Records the position at Start so that ResetPosition can return the flower there.
        originPosition = transform.position;
    }

    public MiniGameFlowerColorType GetColorType()
    {
        return flowerComponent.ColorType;
    }

    public void SetColorType(MiniGameFlowerColorType colorType)
    {
        flowerComponent.ColorType = colorType;
    }

    public void SetColorFlower(Color color)
    {
        flowerCustomerView.SetColor(color);
    }

    public void ResetPosition()
    {
        transform.position = originPosition;
    }

    public void ClearColorToWhite(bool isTween, Action onColorWhite)
    {
        if (isTween)
        {
            // The flag is set before the tween and cleared before onColorWhite runs, so the
            // callback already sees clicks allowed again.
            isTweenWhite = true;
            flowerCustomerView.ClearColor(() =>
            {
                isTweenWhite = false;
                onColorWhite();
            });
        }
        else
        {
            // The instant path never sets isTweenWhite, so clicks are not blocked here.
            flowerCustomerView.SetColorToWhite();
            onColorWhite();
        }
    }
}
