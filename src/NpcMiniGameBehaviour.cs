/*
 * Starts an NPC's mini game and shows the friend points earned on return. LoadMiniGameScene
 * records this NPC's bean in the MiniGameManager, then loads the scene mapped from its mini game
 * type. When the NPC's Start runs again, the recorded bean is compared, and a match makes it show
 * the received points once.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class NpcMiniGameBehaviour : HumanNpcBehaviour {

  private const float TIME_TO_WAIT_ADD_FRIEND_POINT = 0.25f;

  /// <summary>
  /// Maps each mini game type to its scene. A type missing here makes the lookup in
  /// LoadMiniGameScene throw KeyNotFoundException.
  /// </summary>
  private static readonly Dictionary<MiniGameType, SceneType> MINI_GAME_TYPE_DICT = new Dictionary<MiniGameType, SceneType>(){
    { MiniGameType.Toilet, SceneType.MiniGameToilet },
    { MiniGameType.Garbage, SceneType.MiniGameGarbageFactory },
    { MiniGameType.Grocery, SceneType.MiniGameGrocery },
    { MiniGameType.Fitness, SceneType.MiniGameFitness },
    { MiniGameType.ToiletTemple, SceneType.MiniGameToiletTemple },
    { MiniGameType.FlowerShop, SceneType.MiniGameFlowerShop },
    { MiniGameType.Food, SceneType.MiniGameFood },
    { MiniGameType.Bacteria, SceneType.MiniGameBacteria },
    { MiniGameType.Exam, SceneType.MiniGameExam },
  };

  public NpcMiniGameBehaviourBean NpcMiniGameBehaviourBean { get; set; }

  protected override void Start() {
    base.Start();
    NpcMiniGameBehaviourBean = NpcBean.MiniGameBehaviour;

    CheckIsLastMiniGameToShowEmotionFriendPoint();
  }

  public void LoadMiniGameScene() {
    // Recorded before the scene loads so this NPC can recognise its own game later.
    Main.MiniGameManager.LastNpcMiniGameBehaviourBean = NpcMiniGameBehaviourBean;

    // Load minigame scene
    var miniGameType = EnumUtil.ConvertToEnum<MiniGameType>(NpcMiniGameBehaviourBean.miniGameType);
    var sceneType = MINI_GAME_TYPE_DICT[miniGameType];
    Main.NavigationManager.LoadSceneFromActiveSceneController(sceneType);
  }

  private void CheckIsLastMiniGameToShowEmotionFriendPoint() {
    var miniGameManager = Main.MiniGameManager;
    var lastNpcMiniGameBehaviourBean = miniGameManager.LastNpcMiniGameBehaviourBean;

    // Reference comparison, so only the same bean instance matches.
    var isLastNpcMiniGame = NpcMiniGameBehaviourBean == lastNpcMiniGameBehaviourBean;
    if (isLastNpcMiniGame) {
      var friendPointReceived = miniGameManager.FriendPointReceived;
      // Cleared right after reading, so the points are shown once and not on every later Start.
      miniGameManager.Clear();

      StartCoroutine(WaitToShowEmotionFriendPoint(friendPointReceived));
    }
  }

  private IEnumerator WaitToShowEmotionFriendPoint(int friendPointReceived) {
    // A short delay of 0.25 seconds before the emotion appears.
    yield return new WaitForSeconds(TIME_TO_WAIT_ADD_FRIEND_POINT);
    // Needs a FriendPointBehaviour on the same object.
    GetComponent<FriendPointBehaviour>().ShowFriendPointEmotion(friendPointReceived);
  }
}
