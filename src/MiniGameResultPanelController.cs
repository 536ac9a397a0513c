/*
 * Shows the end-of-game result panel. Open adds a star when the star buff is active, stops the
 * music and plays the result sound, then fills the header and the reward grid, plays the cheer
 * particles on success, and finally applies the dialogue system's persistent data.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameResultPanelController : MonoBehaviour
{
    [SerializeField]
    GameObject mainPanel;
    [SerializeField]
    MiniGameResultHeaderView miniGameResultHeaderView;
    [SerializeField]
    MiniGameResultItemGrid minigameReusltItemGrid;
    [SerializeField]
    MiniGameResultConfirmButtonController miniGameResultConfirmButtonController;
    [SerializeField]
    ParticleSystem cheerParticle;
    [SerializeField]
    AudioClip audioClipResult;

    void Awake()
    {
        // Hidden on Awake, so the panel only appears once Open is called.
        mainPanel.SetActive(false);
    }

    public void Open(bool isSuccess, int starAmount, List<ItemTradeBean> listItem)
    {
        var buffBean = Main.BuffManager.BuffBeanDict[BuffType.IncreaseMiniGameStar];
        if (buffBean.IsHave)
        {
            // The buff adds one star and clamps the result to 1..3, so 0 becomes 1, 2 becomes 3,
            // and 3 stays 3.
            starAmount = Mathf.Clamp(starAmount += 1, 1, 3);
        }

        Main.JallalixSoundManager.StopAllMusic();
        if (audioClipResult != null)
        {
            Main.JallalixSoundManager.PlaySound(audioClipResult, 100);
        }

        mainPanel.SetActive(true);
        miniGameResultHeaderView.SetTitleLabel(isSuccess);
        miniGameResultHeaderView.StartAnimateStar(starAmount);
        miniGameResultHeaderView.SetActiveRotateEffect(true);

        // The grid draws only once until it is cleared, so a second Open call keeps the first
        // reward list.
        minigameReusltItemGrid.Draw(listItem);

        if (isSuccess)
        {
            cheerParticle.Play();
        }

        PixelCrushers.DialogueSystem.PersistentDataManager.Apply();
    }
}
