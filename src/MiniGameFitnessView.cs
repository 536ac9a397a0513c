/*
 * Shows the fitness game UI: the score bar, the combo label with its scale tween, per-move history
 * icons, the your-turn notice, the player and trainer spotlights, the result particles and the
 * result panel. The scene controller drives every call. Apart from the particle lookup built in
 * Start, this code keeps no game state.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameFitnessView : MonoBehaviour
{
    [SerializeField]
    private MiniGameResultPanelController resultPanelController;
    [SerializeField]
    private UILabel labalScore;
    [SerializeField]
    private MiniGameBarView BarView;
    [SerializeField]
    private UIWidget notiYourTurn;
    [SerializeField]
    private GameObject playerLightCone;
    [SerializeField]
    private GameObject trainerLightCone;
    [SerializeField]
    private ParticleSystem particalMiss;
    [SerializeField]
    private ParticleSystem particalGood;
    [SerializeField]
    private ParticleSystem particalPerfect;
    [SerializeField]
    private UILabel comboLabal;
    [SerializeField]
    private Vector3 comboTweenScale;
    [SerializeField]
    private float comboTweenDuration = 1f;
    [SerializeField]
    private AnimationCurve comboCurve;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private GameObject NotiYourTurn;

    [SerializeField]
    private List<GameObject> listSpriteActionHistory;
    [SerializeField]
    private Sprite spriteActionEmpty;
    [SerializeField]
    private Sprite spriteActionLeft;
    [SerializeField]
    private Sprite spriteActionRight;

    private Dictionary<MiniGameFitnessResultType, ParticleSystem> resultParticleDict;
    private void Start()
    {
        // Only Good, Miss and Perfect have an entry, and SpawnPartical looks its result up here,
        // so the lookup must be built before the first click.
        resultParticleDict = new Dictionary<MiniGameFitnessResultType, ParticleSystem>()
        {
            {MiniGameFitnessResultType.Good, particalGood},
            {MiniGameFitnessResultType.Miss, particalMiss},
            {MiniGameFitnessResultType.Perfect, particalPerfect}
        };
    }
    public void SetActionHistory(int round)
    {
        var countRound = 0;
        // countRound is captured by the callback, so each callback blanks and shows the next slot.
        // The grid is enabled once round slots are shown, which requires the list to hold at least
        // round entries.
        MonoInstance<CoroutineUtil>.Instance.While(round, x =>
        {
            listSpriteActionHistory[countRound].GetComponent<UI2DSprite>().sprite2D = spriteActionEmpty;
            listSpriteActionHistory[countRound].SetActive(true);
            countRound++;
            if (countRound == round)
            {
                grid.enabled = true;
            }
        });
    }
    public void UpdateActionHistory(int actionCount, TrainerType type)
    {
        Sprite spriteAction;
        switch (type)
        {
            case TrainerType.Left:
                spriteAction = spriteActionLeft;
                break;
            case TrainerType.Right:
                spriteAction = spriteActionRight;
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
        // actionCount indexes the same slots, so the history list must be at least as long as the
        // longest trainer sequence.
        listSpriteActionHistory[actionCount].GetComponent<UI2DSprite>().sprite2D = spriteAction;
    }
    public void UpdateCombo(int combo)
    {
        // A combo of zero skips the pop tween, but the label still changes to X0.
        if (combo != 0)
        {
            var tweenScale = TweenScale.Begin(comboLabal.gameObject, comboTweenDuration, comboTweenScale);
            tweenScale.from = Vector3.one;
            tweenScale.animationCurve = comboCurve;
        }
        comboLabal.text = "X" + combo;
    }

    public void UpdateScore(int score)
    {
        // The bar fills at 20 correct clicks; for example, 10 gives 0.5.
        BarView.BarValue = score / 20f;
    }

    public void ShowNotiYourTurn()
    {
        // Two separate objects make up the notice: the widget's alpha and the NotiYourTurn
        // GameObject. Showing the notice sets both.
        notiYourTurn.alpha = 1;
        NotiYourTurn.SetActive(true);
    }

    public void OffNotiYourTurn()
    {
        // Only the alpha is reset here; OffYourTurn separately deactivates the GameObject on the
        // player's first click.
        notiYourTurn.alpha = 0;
    }

    public void OffYourTurn()
    {
        NotiYourTurn.SetActive(false);
    }

    public void SpotLightTrainer()
    {
        SpotLightToggle(false);
    }

    public void SpotLightCustomer()
    {
        SpotLightToggle(true);
    }

    private void SpotLightToggle(bool isPlayerTurn)
    {
        playerLightCone.SetActive(isPlayerTurn);
        trainerLightCone.SetActive(!isPlayerTurn);
    }

    public void ShowResult(int star, int score, List<ItemTradeBean> listItem)
    {
        // The calculator gives 0 stars only when no rule matches, and only then is the cheer left
        // off.
        bool isCheer = star > 0;
        resultPanelController.Open(isCheer, star, listItem);

        labalScore.text = score.ToString();
    }

    public void SpawnPartical(MiniGameFitnessResultType type)
    {
        resultParticleDict[type].Play();
    }
}
