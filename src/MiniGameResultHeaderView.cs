/*
 * Fills the result header: a SUCCESS or FAIL title, a row of stars revealed one at a time, and a
 * rotating effect that can be toggled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGameResultHeaderView : MonoBehaviour
{
    const string SUCCESS_TEXT = "SUCCESS!";
    const string FAIL_TEXT = "FAIL!";

    [SerializeField]
    UILabel titleLabel;
    [SerializeField]
    List<GameObject> starList;
    [SerializeField]
    float waitTimeBetweenStarAnimate;
    [SerializeField]
    GameObject rotateEffectGameObject;

    public void SetTitleLabel(bool isSuccess)
    {
        titleLabel.text = (isSuccess) ? SUCCESS_TEXT : FAIL_TEXT;
    }

    public void StartAnimateStar(int starAmount)
    {
        // Runs as a coroutine so the stars appear in turn; with starAmount 3 and a 0.5 wait, they
        // show at 0, 0.5 and 1 second. starAmount must not exceed the number of stars in starList.
        StartCoroutine(AnimateStar(starAmount));
    }

    IEnumerator AnimateStar(int starAmount)
    {
        // Stars are only switched on, so stars shown by an earlier call stay visible.
        for (var i = 0; i < starAmount; i++)
        {
            starList[i].SetActive(true);
            yield return new WaitForSeconds(waitTimeBetweenStarAnimate);
        }
    }

    public void SetActiveRotateEffect(bool isActive)
    {
        rotateEffectGameObject.SetActive(isActive);
    }
}
