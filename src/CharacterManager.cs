/*
 * Computes the player's movement speed as the product of a default speed, a debug multiplier, the
 * slowest eligible follower's factor, a buff multiplier and a ghost factor, exposed as a reactive
 * property. SetMovementSpeed must run before TriggerMovementSpeed, since MovementSpeed stays null
 * until then. The two wait observables let other code hold off until that property and the player
 * movement exist. Also holds dialogue gender suffix strings, rebuilt from a Lua variable.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UniRx;
using PixelCrushers.DialogueSystem;

public class CharacterManager : MonoBehaviour
{
    #region Unity缼栬集

    [SerializeField]
    private float defaultMovementSpeed;
    #endregion
    #region 宣告

    public static string GenderSuffixShort = "dialogue_male";
    public static string GenderSuffixLong = "dialogue_male";
    public static string GenderSelfSuffix = "dialogue_male_self";
    #endregion


    #region field

    private float buffSpeedMultiply = 1f;
    public float speedFromGhost = 1f;


    public PlayerMovement PlayerMovement
    {
        get
        {
            return Main.PlayerManager.PlayerMovement;
        }
    }

    public ReactiveProperty<float> MovementSpeed { get; private set; }

    public ReactiveProperty<float> DebugMovementSpeedMultiply { get; set; }
    public float BuffSpeedMultiply { get => buffSpeedMultiply; set => buffSpeedMultiply = value; }
    public GameObject CurrentConversantNpcGameObject { get; set; }

    public System.Collections.Generic.List<NpcController> NpcInSceneList
    {
        get
        {
            return Main.NpcManager.NpcControllerInSceneList;
        }
    }

    public System.Collections.Generic.List<NpcController> NpcControllerOfFollowList
    {
        get
        {
            // When NpcManager is missing, Unity's object check is false, so an empty list is
            // returned.
            return Main.NpcManager ? Main.NpcManager.NpcControllerOfFollowList : new System.Collections.Generic.List<NpcController>();
        }
    }

    public float MinSpeedMultiplyOfFollower
    {
        get
        {
            var activeScene = Main.NavigationManager.GetActiveScene().ToString();

            // Keeps followers whose exception scene list lacks the active scene's name. A follower
            // with an empty list is always kept.
            var filterList = NpcControllerOfFollowList.FindAll(x => x.NpcBean.FollowBean.followerExceptionScenes.All(y => y != activeScene));
            // The cast to float? makes Min return null on an empty list instead of throwing, so
            // with no followers the factor is 1. With followers at 0.8 and 0.6 it is 0.6.
            return filterList.Min(npcController => (float?)npcController.NpcBean.FollowBean.playerSpeed) ?? 1f;
        }
    }
    #endregion

    #region Unity

    private void Awake()
    {
        DebugMovementSpeedMultiply = new FloatReactiveProperty(1f);
    }
    #endregion

    #region public

    public void SetMovementSpeed()
    {
        // The derived property recomputes only when the debug multiplier changes. Changes to the
        // other factors take effect through TriggerMovementSpeed.
        MovementSpeed = DebugMovementSpeedMultiply.Select(debugSpeed => CalculateCharacterSpeed(debugSpeed)).ToReactiveProperty();
    }

    /// <summary>
    /// Example: default 5, debug 1, follower 0.6, buff 1.5, ghost 1 gives 5 × 1 × 0.6 × 1.5 × 1 =
    /// 4.5.
    /// </summary>
    private float CalculateCharacterSpeed(float debugSpeed) => defaultMovementSpeed * debugSpeed * MinSpeedMultiplyOfFollower * BuffSpeedMultiply * speedFromGhost;

    public IObservable<Unit> WaitMoveSpeedPropertyHasSetObservable()
    {
        return Observable.FromMicroCoroutine(() => WaitMoveSpeedPropertyHasSet());
    }

    /// <summary>
    /// Polls once per frame. The micro coroutine's observable completes when this loop ends.
    /// </summary>
    private IEnumerator WaitMoveSpeedPropertyHasSet()
    {
        while (MovementSpeed == null)
        {
            yield return null;
        }
    }

    public IObservable<Unit> WaitPlayerMovementNotNullObservable()
    {
        return Observable.FromMicroCoroutine(() => WaitPlayerMovmentNotNull());
    }

    private IEnumerator WaitPlayerMovmentNotNull()
    {
        while (PlayerMovement == null)
        {
            yield return null;
        }
    }

    public void TriggerMovementSpeed()
    {
        // Writing Value pushes the recalculated speed to subscribers and needs SetMovementSpeed to
        // have run first.
        MovementSpeed.Value = CalculateCharacterSpeed(DebugMovementSpeedMultiply.Value);
    }

    public void SetActiveModelNpcFollower(bool isActive)
    {
        NpcControllerOfFollowList.ForEach(x => x.SetActiveAvatarMesh(isActive));
    }

    public void SetGenderSuffix()
    {
        GenderType gender;
        // The Lua variable "gender" is read as an int and converted to the enum.
        gender = DialogueLua.GetVariable("gender").AsInt.ConvertToEnum<GenderType>();
        var genderSuffix = "dialogue_" + gender.ToString().ToLower();

        var isFemale = gender == GenderType.Female;
        // Only Female gets extra parts, for example "dialogue_female_short",
        // "dialogue_female_long" and "dialogue_female_self". Other values give "dialogue_" plus
        // the lowercased enum name, with "_self" on the third.
        GenderSuffixShort = genderSuffix + (isFemale ? "_short" : "");
        GenderSuffixLong = genderSuffix + (isFemale ? "_long" : "");
        GenderSelfSuffix = genderSuffix + "_self";
    }
    #endregion
}
