/*
 * Drives an interactable NPC's conversation and exit. A click sets the interaction distance.
 * Execute starts the Dialogue System conversation titled with the NPC's name, turns the NPC to
 * face the player, plays talking animations, points the camera and saves. OnFinished undoes this.
 * The isConversation and IsTrading flags are polled by observables, and WalkToDestroy uses them to
 * wait for talk and trade to end, then walks the NPC to a portal and destroys it.
 */
using System.Collections;
using System;
using UnityEngine.AI;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;

public class NpcController : InteractableObject {

  private const float PLAYER_DISTANCE = 5f;

  public AvatarComponent avatarComponent;

  [SerializeField]
  private ConversationTrigger conversationTrigger;
  private CharacterAnimationController animationController;

  private EventTrigger eTrigger;
  private NpcBean npcBean;
  private bool isConversation;

  /// <summary>
  /// One WaitForSeconds instance is reused for every DoWalk yield.
  /// </summary>
  private readonly WaitForSeconds WAIT_MOVE = new WaitForSeconds(8f);

  public GameObject Avatar { get; set; }

  public MapLocationConditionBean CurrentMapLocationConditionBean { get; set; }

  public NpcBean NpcBean {
    get {
      return npcBean;
    }
    set {
      npcBean = value;
      // Naming the conversation after the NPC is what ties the trigger to the title Execute checks
      // for.
      conversationTrigger.conversation = npcBean.Name;
    }
  }

  public bool IsTrading { get; set; }

  void Start() {
    avatarComponent = Avatar.GetComponent<AvatarComponent>();
    animationController = GetComponent<CharacterAnimationController>();

    // The trigger is added at runtime, and its single entry forwards to OnClick.
    eTrigger = gameObject.AddComponent<EventTrigger>();
    EventTrigger.Entry eventEntry = new EventTrigger.Entry();
    /// Set the callback here
    eventEntry.callback.AddListener(delegate (BaseEventData data) {
      OnClick();
    });

    /// Attach the entry to the trigger componment
    eTrigger.triggers.Add(eventEntry);
  }

  public void RotateToplayer() {
    var playerTransform = Main.CharacterManager.PlayerMovement.transform;
    Quaternion toRotation = Quaternion.LookRotation(playerTransform.position - transform.position);
    // A Lerp with t = 1 returns toRotation, so the turn is immediate and may include pitch.
    transform.rotation = Quaternion.Lerp(transform.rotation, toRotation, 1f);
  }

  public override void Execute() {
    var isContainStrNpcName = DialogueDatabase.ContainsTitle(
            Main.DialogueSystemController.initialDatabase.conversations, npcBean.Name);
    // Without a conversation of that title, nothing happens and isConversation stays false.
    if (!isContainStrNpcName) {
      return;
    }

    // Set before the conversation starts, so WaitToFinishConversation holds until OnFinished
    // clears it.
    isConversation = true;

    var npcTalkDistance = GetComponent<NpcTalkDistance>();
    if (npcTalkDistance) {
      npcTalkDistance.DisableTalk();
    }

    base.Execute();

    var player = Main.CharacterManager.PlayerMovement;
    var playerTransform = player.transform;
    conversationTrigger.actor = playerTransform;
    conversationTrigger.conversant = gameObject.transform;

    var playerPos = playerTransform.position;
    // The player's position is taken at the NPC's own height so that LookAt only turns the NPC
    // about the vertical axis.
    var lookPos = new Vector3(playerPos.x, transform.position.y, playerPos.z);
    transform.LookAt(lookPos);

    if (animationController) {
      animationController.PlayAnimationTalking();
    }

    player.GetComponent<CharacterAnimationController>().PlayAnimationTalking();
    // The dialogue camera's target is the current conversant.
    MonoInstance<CameraUtil>.Instance.MainCamera.GetComponent<CameraSequenceController>().SetTarget(gameObject);
    conversationTrigger.OnUse();

    // Saves as the conversation starts. OnFinished saves again with true.
    Main.SaveManager.Save(false);
  }

  public override void OnClick() {
    // Sets the inherited interaction distance before the base class handles the click.
    distance = PLAYER_DISTANCE;

    base.OnClick();
  }

  public override void OnFinished() {
    base.OnFinished();

    // Restores what the conversation changed: meshes, player model, idle animations, follower
    // models and player input.
    SetActiveAvatarMesh(true);

    var npcTalkDistance = GetComponent<NpcTalkDistance>();
    if (npcTalkDistance) {
      npcTalkDistance.EnableTalk();
    }

    Main.PlayerManager.PlayerCharacterController.SetActiveModel(true);
    Main.PlayerManager.PlayerCharacterController.GetComponent<CharacterAnimationController>().PlayAnimationIdle();
    if (animationController) {
      animationController.PlayAnimationIdle();
    }

    Main.CharacterManager.SetActiveModelNpcFollower(true);
    Main.CharacterManager.PlayerMovement.handleInput = true;
    Main.SaveManager.Save(true);

    // Cleared last, so anything waiting on the conversation resumes only after the restore.
    isConversation = false;
  }

  public void SetActiveAvatarMesh(bool isActive) {
    if (avatarComponent) {
      avatarComponent.SetActiveAvatarMesh(isActive);
    }
  }

  public void SetAnimatorSpeed(float speed) {
    Avatar.GetComponent<Animator>().SetFloat("Speed", speed);
  }

  public UniRx.IObservable<Unit> WaitToFinishConversation() {
    // The micro coroutine checks the flag each frame and completes once it is false, at once if it
    // already is.
    return Observable.FromMicroCoroutine(WaitFinishConversationEnumulator);
  }

  public UniRx.IObservable<Unit> WaitToFinishTrade() {
    return Observable.FromMicroCoroutine(WaitFinishTrade);
  }

  IEnumerator WaitFinishConversationEnumulator() {
    while (isConversation) {
      yield return null;
    }
  }

  IEnumerator WaitFinishTrade() {
    while (IsTrading) {
      yield return null;
    }
  }

  public void WalkToDestroy() {
    // The collider is turned off first so the NPC can't be clicked while it waits to leave.
    GetComponent<CapsuleCollider>().enabled = false;
    // Order: the conversation ends, then trading ends, then 2 seconds pass, then the walk
    // finishes, and only then is the object destroyed. AddTo ties the subscription to this
    // object's lifetime.
    WaitToFinishConversation()
      .ContinueWith(WaitToFinishTrade())
      .ContinueWith(Observable.Timer(TimeSpan.FromSeconds(2)))
      .ContinueWith(Walk())
      .Subscribe(_ => Destroy(gameObject))
      .AddTo(this);
  }

  UniRx.IObservable<Unit> Walk() {
    return Observable.FromCoroutine(DoWalk);
  }

  IEnumerator DoWalk() {
    // The obstacle is turned off, and a frame passes before the NavMeshAgent is added to the same
    // object.
    GetComponent<NavMeshObstacle>().enabled = false;

    var npcTalkDistance = GetComponent<NpcTalkDistance>();
    if (npcTalkDistance) {
      npcTalkDistance.DisableTalk();
    }

    yield return null;

    var agent = gameObject.AddComponent<NavMeshAgent>();
    agent.speed = 2f;
    agent.angularSpeed = 400f;
    agent.acceleration = 10f;

    yield return null;

    // With no portal, the coroutine ends at once and the NPC is destroyed where it stands.
    var warpPortal = Main.WarpPortalManager.GetRandomPortalWithoutExceptList(null);
    if (warpPortal) {
      var destination = warpPortal.transform.position;
      agent.SetDestination(destination);

      SetAnimatorSpeed(1f);

      // Waits a fixed 8 seconds rather than until the agent arrives.
      yield return WAIT_MOVE;
    }
  }
}
