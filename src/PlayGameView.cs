/*
 * Drives the minigame screen. OpenPanel shows the container and hides every monster. SetBattle
 * shows the player and NPC monsters for the two hands, stores the result and streak values, and
 * fires the panel animator's Choose trigger with a Result integer. PlayAnimationResult later uses
 * the stored values to update the labels and fire Win or Lose triggers, so it must run after
 * SetBattle; before that the current animators are null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayGameView : MonoBehaviour
{
    [SerializeField]
    GameObject playGameContanier;

    [SerializeField]
    Animator panelAnimator;

    [SerializeField]
    UILabel winStreakLabelChoose, winStreakLabelResult;

    [SerializeField]
    UILabel maxWinStreakLabelChoose, maxWinStreakLabelResult;

    [SerializeField]
    Color colorChange;

    [SerializeField]
    List<Animator> listNpcMonster, listPlayerMonster;
    Animator currentPlayerAnimator, currentNpcAnimator;
    PlayGameResultType result;
    int win, maxWin;
    bool isChange;

    /// <summary>
    /// The index is used in both monster lists, so both lists must be ordered Rock, Paper,
    /// Scissors.
    /// </summary>
    Dictionary<PlayGameAttackType, int> animatorAttackDict = new Dictionary<PlayGameAttackType, int>
    {
        {PlayGameAttackType.Rock,0},
        {PlayGameAttackType.Paper,1},
        {PlayGameAttackType.Scissors,2}
    };
    public void OpenPanel()
    {
        // Cleared so that animators from an earlier session aren't reused.
        currentPlayerAnimator = currentNpcAnimator = null;
        playGameContanier.SetActive(true);
        panelAnimator.SetTrigger("StartGame");
        listNpcMonster.ForEach(x => x.gameObject.SetActive(false));
        listPlayerMonster.ForEach(x => x.gameObject.SetActive(false));
    }
    public void PlayAnimationResult()
    {
        UpdateWinStreak(win, maxWin, isChange);
        switch (result)
        {
            case PlayGameResultType.Draw:
                // A draw plays the Lose trigger on both sides.
                currentPlayerAnimator.SetTrigger("Lose");
                currentNpcAnimator.SetTrigger("Lose");
                break;

            case PlayGameResultType.Win:
                currentPlayerAnimator.SetTrigger("Win");
                currentNpcAnimator.SetTrigger("Lose");
                break;

            case PlayGameResultType.Lose:
                currentPlayerAnimator.SetTrigger("Lose");
                currentNpcAnimator.SetTrigger("Win");
                break;
        }
    }

    public void UpdateWinStreak(int win, int maxWin, bool isChangeColor)
    {
        // The "00" format pads to two digits, so 5 shows as "05" and 123 stays "123". The choose
        // and result labels always get the same text.
        winStreakLabelChoose.text = winStreakLabelResult.text = "WIN : " + win.ToString("00");
        maxWinStreakLabelChoose.text = maxWinStreakLabelResult.text = "HIGHSCORE : " + maxWin.ToString("00");
        // Only the result highscore label changes color: colorChange on a new record, white
        // otherwise.
        if (isChangeColor) maxWinStreakLabelResult.color = colorChange;
        else maxWinStreakLabelResult.color = Color.white;
    }

    public void SetBattle(PlayGameAttackType playerAttackType, PlayGameAttackType npcAttackType, PlayGameResultType result, int win, int maxWin, bool isChange = false)
    {

        listNpcMonster.ForEach(x => x.gameObject.SetActive(false));
        listPlayerMonster.ForEach(x => x.gameObject.SetActive(false));

        currentPlayerAnimator = listPlayerMonster[animatorAttackDict[playerAttackType]];
        currentNpcAnimator = listNpcMonster[animatorAttackDict[npcAttackType]];
        this.result = result;
        this.win = win;
        this.maxWin = maxWin;
        this.isChange = isChange;
        currentPlayerAnimator.gameObject.SetActive(true);
        currentNpcAnimator.gameObject.SetActive(true);
        panelAnimator.SetTrigger("Choose");
        // The enum's integer value is passed to the animator.
        panelAnimator.SetInteger("Result", (int)result);
    }
    public void ClosePanel()
    {
        playGameContanier.SetActive(false);
    }
}
