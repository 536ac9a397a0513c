/*
 * Animates the bee with DOTween. The bee flies to a flower group and takes its color, flies to the
 * customer flower and returns to white, or flies back to its start. Each flight first snaps the
 * bee to face the target around the Y axis, then moves it over durationMove. The color is shown
 * through the particle start color and emission rate, 20 per second while carrying and 0 when
 * white. Callbacks run after the color change at the end of the move.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class MiniGameFlowerBeeView : MonoBehaviour
{
    [HideInInspector]
    public Vector3 customerFlowerPosition;
    [SerializeField]
    private ParticleSystem colorBallParticleSystem;
    [SerializeField]
    private float durationMove;

    Vector3 originPositon;
    private void Start()
    {
        // The start position is taken at Start, and TweenToNormal returns the bee there.
        originPositon = transform.position;
        SetParticle(Color.white, 0f, 0f);
    }

    public void TweenToFlowerGroup(Vector3 targetPosition, Color color, Action OnGetColor)
    {
        // With a duration of 0 the turn is immediate, and the Y constraint keeps the bee upright.
        transform.DOLookAt(targetPosition, 0f, AxisConstraint.Y);
        transform.DOMove(targetPosition, durationMove).OnComplete(() => { SetColor(color, OnGetColor); });
    }

    public void TweenToFlowerCustomer(Action OnFinishSendColor)
    {
        transform.DOLookAt(customerFlowerPosition, 0f, AxisConstraint.Y);
        transform.DOMove(customerFlowerPosition, durationMove).OnComplete(() => { SetColorToWhite(OnFinishSendColor); });
    }

    public void TweenToNormal()
    {
        transform.DOLookAt(originPositon, 0f, AxisConstraint.Y);
        // This return flight has no completion callback.
        transform.DOMove(originPositon, durationMove);
    }

    public void SetColor(Color color, Action OnGetColor)
    {
        SetParticle(color, 20f, 20f);
        // OnGetColor is called directly, so callers must pass a non-null action.
        OnGetColor.Invoke();
    }

    public void SetColorToWhite(Action OnFinishSendColor)
    {
        SetParticle(Color.white, 0f, 0f);
        OnFinishSendColor.Invoke();
    }

    public void SetParticle(Color color, float EmissionMin, float EmissionMax)
    {
        var colorMain = colorBallParticleSystem.main;
        colorMain.startColor = color;

        var colorEmission = colorBallParticleSystem.emission;
        // Min and max are equal, so the emission rate is that single value: 20 while carrying a
        // color, 0 when white.
        colorEmission.rateOverTime = new ParticleSystem.MinMaxCurve()
        {
            constantMin = EmissionMin,
            constantMax = EmissionMax
        };
    }
}
