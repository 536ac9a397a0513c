/*
 * Runs a rock-paper-scissors minigame against an NPC. PlayAnimationPlayGame saves the ambient
 * light, sets up cameras and layers, and wires the buttons. Each press picks the outcome at random
 * from the current win chance and only then derives the NPC's hand to match it; PlayGameView
 * receives both hands. The streaks and the win chance persist as Dialogue System Lua variables.
 * StopPlayGame restores music, lighting and layer, advances the clock by the time the rounds took,
 * grants friend points, saves, and runs the close callback.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class PlayGamePanelController : MonoBehaviour
{
    /// <summary>
    /// The win chance starts at 70 and falls by 2 per win, down to 50. The draw chance is 10 plus
    /// half of the win chance lost so far.
    /// </summary>
    private const int MAX_WIN_CHANCE = 70, MIN_WIN_CHANCE = 50, MIN_DRAW_CHANCE = 10, WIN_DECREASE = 2;

    [SerializeField]
    private PlayGameView view;

    private bool isWin;

    private Action onClose;

    [SerializeField]
    private UIButton rockBtn, paperBtn, scissorsBtn, exitBtn;

    [SerializeField]
    private GameObject playerCamera;

    [SerializeField]
    private GameObject npcCamera;

    private NpcController npcController;

    private Color tempAmbientLight;

    private float timeSkip;

    [SerializeField]
    private AudioClip startAudioClip, vsAudioClip, winAudioClip, loseAudioClip, drawAudioClip;
    private PlayGameAttackType playerAttackType, npcAttackType;
    private PlayGameResultType result;
    /// <summary>
    /// Maps each hand to the hand it beats.
    /// </summary>
    Dictionary<PlayGameAttackType, PlayGameAttackType> winAttackDic = new Dictionary<PlayGameAttackType, PlayGameAttackType>
    {
        {PlayGameAttackType.Paper,PlayGameAttackType.Rock},
        {PlayGameAttackType.Rock,PlayGameAttackType.Scissors},
        {PlayGameAttackType.Scissors,PlayGameAttackType.Paper}
    };
    public int WinStreak
    {
        get
        {
            // If the Lua variable is missing it is created as 0, so the getter always returns a
            // number.
            Result winStreakValue = DialogueLua.GetVariable("WinStreak");
            if (!winStreakValue.HasReturnValue)
            {
                DialogueLua.SetVariable("WinStreak", 0);
            }
            return DialogueLua.GetVariable("WinStreak").AsInt;
        }
        set
        {
            DialogueLua.SetVariable("WinStreak", value);
        }
    }

    public int MaxWinStreak
    {
        get
        {
            Result maxWinStreakValue = DialogueLua.GetVariable("MaxWinStreak");
            if (!maxWinStreakValue.HasReturnValue)
            {
                DialogueLua.SetVariable("MaxWinStreak", 0);
            }
            return DialogueLua.GetVariable("MaxWinStreak").AsInt;
        }
        set
        {
            DialogueLua.SetVariable("MaxWinStreak", value);
        }
    }

    public int WinChance
    {
        get
        {
            // A stored 0 counts as unset and becomes 70. Win clamps at 50 and Lose sets 70, so
            // this class never stores 0 itself.
            if (DialogueLua.GetVariable("winChance").AsInt == 0) DialogueLua.SetVariable("winChance", MAX_WIN_CHANCE);
            return DialogueLua.GetVariable("winChance").AsInt;
        }
        set
        {
            DialogueLua.SetVariable("winChance", value);
        }
    }

    public static int PlayGameFriendPoint { get { return Main.LuaConstantVariableManager.PlayGameFriendPoint; } }
    public static float PlayGameSkipTime { get { return Main.LuaConstantVariableManager.PlayGameSkipTime; } }

    public void PlayAnimationPlayGame(NpcController npc, Action extendOnCloseButton = null)
    {
        StopBGM();

        timeSkip = 0;
        // The original light is saved for StopPlayGame to restore. The light is changed to white
        // only when the scene controller has an ISceneLight.
        tempAmbientLight = RenderSettings.ambientLight;
        var skyboxUpdater = Main.NavigationManager.GetActiveSceneController().GetComponent(typeof(ISceneLight)) as ISceneLight;
        if (skyboxUpdater != null)
            RenderSettings.ambientLight = Color.white;
        npcController = npc;
        // The avatar goes to layer 24 for the game and back to 17 in StopPlayGame, so the two
        // values must be changed together.
        NGUITools.SetChildLayer(npcController.avatarComponent.avatarMesh.transform, 24);
        Main.PlayerManager.PlayerCharacterController.SetActiveModel(true);
        npcController.SetActiveAvatarMesh(true);
        playerCamera.transform.position = Main.PlayerManager.PlayerMovement.transform.position;
        playerCamera.transform.rotation = Main.PlayerManager.PlayerMovement.transform.rotation;
        npcCamera.transform.position = npc.transform.position;
        npcCamera.transform.rotation = npc.transform.rotation;

        view.UpdateWinStreak(WinStreak, MaxWinStreak, false);

        view.OpenPanel();

        // Set replaces any earlier handler, so opening the game again doesn't stack extra click
        // handlers.
        EventDelegate.Set(rockBtn.onClick, () => PlayerChooseAttack(PlayGameAttackType.Rock));
        EventDelegate.Set(paperBtn.onClick, () => PlayerChooseAttack(PlayGameAttackType.Paper));
        EventDelegate.Set(scissorsBtn.onClick, () => PlayerChooseAttack(PlayGameAttackType.Scissors));
        EventDelegate.Set(exitBtn.onClick, () => StopPlayGame());

        // Set like the buttons, so a close runs only this opening's callback.
        onClose = extendOnCloseButton;
    }

    public void PlayerChooseAttack(PlayGameAttackType attackType)
    {
        playerAttackType = attackType;
        CalculateResult();
    }

    void CalculateResult()
    {
        // Each round adds skip time, which is applied to the clock only when the game stops.
        timeSkip += PlayGameSkipTime;
        var randomValue = UnityEngine.Random.Range(0, 100);
        // Integer math with random 0–99. At WinChance 70 the draw chance is 10: 0–9 draws, 10–79
        // wins (70%), 80–99 loses. At 50 the draw chance is 10+10=20: 0–19 draws, 20–69 wins,
        // 70–99 loses (30%). At 68, (70−68)/2=1 gives a draw chance of 11.
        var drawChance = MIN_DRAW_CHANCE + (MAX_WIN_CHANCE - WinChance) / 2;

        // tỉ lệ hòa
        if (randomValue < drawChance)
        {
            Draw();
            return;
        }
        //tỉ lệ thắng
        if (randomValue < WinChance + drawChance)
        {
            Win();
            return;
        }
        // tỉ lệ thua
        Lose();
    }

    void Draw()
    {
        result = PlayGameResultType.Draw;
        // A draw makes the NPC show the same hand as the player.
        npcAttackType = playerAttackType;
        view.SetBattle(playerAttackType, npcAttackType, result, WinStreak, MaxWinStreak);
    }

    void Win()
    {
        result = PlayGameResultType.Win;
        // On a win the NPC shows the hand that the player's hand beats.
        npcAttackType = winAttackDic[playerAttackType];
        WinStreak += 1;
        // isChange is true only when the streak passes the old record. The view uses it to color
        // the highscore.
        bool isChange = WinStreak > MaxWinStreak;
        if (isChange) MaxWinStreak = WinStreak;
        // The decrease is clamped to 50–70. For example 70 becomes 68, and 50 would become 48 but
        // is clamped back to 50.
        WinChance = Mathf.Clamp(WinChance -= WIN_DECREASE, MIN_WIN_CHANCE, MAX_WIN_CHANCE);
        view.SetBattle(playerAttackType, npcAttackType, result, WinStreak, MaxWinStreak, isChange);
    }

    void Lose()
    {
        result = PlayGameResultType.Lose;
        // Finds the key whose beaten hand is the player's hand, which is the hand that beats the
        // player: Rock gives Paper.
        npcAttackType = winAttackDic.FirstOrDefault(x => x.Value == playerAttackType).Key;
        WinStreak = 0;
        WinChance = MAX_WIN_CHANCE;
        view.SetBattle(playerAttackType, npcAttackType, result, WinStreak, MaxWinStreak);
    }

    public void StopPlayGame()
    {
        // Restarts the scene music that StopBGM stopped when the game opened.
        Main.NavigationManager.GetActiveSceneController().BroadcastMessage("PlayBgm");
        Main.ClockManager.TimeSkipMin(timeSkip);
        RenderSettings.ambientLight = tempAmbientLight;
        // Friend points are added on every exit, even when no round was played.
        npcController.NpcBean.FriendPoint += PlayGameFriendPoint;
        NGUITools.SetChildLayer(npcController.avatarComponent.avatarMesh.transform, 17);
        Main.SaveManager.Save(false);
        view.ClosePanel();
        if (onClose != null) onClose();
    }

    public void StopBGM()
    {
        Main.JallalixSoundManager.StopAllMusic();
    }

    public void PlayStartBGM()
    {
        Main.JallalixSoundManager.PlayMusic(startAudioClip, true);
    }

    public void PlayVSBGM()
    {
        Main.JallalixSoundManager.PlayMusic(vsAudioClip, true);
    }

    public void PlayWinBGM()
    {
        Main.JallalixSoundManager.StopAllMusic();
        Main.JallalixSoundManager.PlaySound(winAudioClip);
    }

    public void PlayLoseBGM()
    {
        Main.JallalixSoundManager.StopAllMusic();
        Main.JallalixSoundManager.PlaySound(loseAudioClip);
    }

    public void PlayDrawBGM()
    {
        Main.JallalixSoundManager.PlaySound(drawAudioClip);
    }

    public void PlayFightSound(AudioClip clip)
    {
        Main.JallalixSoundManager.PlaySound(clip);
    }
}
