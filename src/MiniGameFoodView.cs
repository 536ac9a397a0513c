/*
 * Holds the food game's UI pieces and exposes small setters for the score bar, the order and serve
 * popups, the serve animation trigger and the result label.
 */
using UnityEngine;

public class MiniGameFoodView : MonoBehaviour
{
    public GameObject popUpOrder;
    public GameObject popUpServe;
    public Animator yuiAnimator;
    public UILabel resultScoreLabel;

    public MiniGameBarView barScore;
    public UIPanel barkPanel;

    public void UpdateScore(int score)
    {
        // The score is divided by 15 to fill the bar, so a score of 12 gives 0.8.
        barScore.BarValue = (float)score / 15;
    }

    public void SetActivePopupOrder(bool active)
    {
        popUpOrder.SetActive(active);
    }

    public void SetActivePopupServe(bool active)
    {
        popUpServe.SetActive(active);
    }
    public void PlayAnimYuiServe()
    {
        yuiAnimator.SetTrigger("Serve");
    }
    public void UpdateResultScore(int score)
    {
        resultScoreLabel.text = score.ToString();
    }
}
