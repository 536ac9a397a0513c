/*
 * Keeps an NPC's friend points and shows each gain through an emotion display. The display prefab
 * is loaded once at startup. Start builds a copy as a child once the base Start has filled
 * NpcBean. AddFriendPoint changes the bean and then shows the gain.
 */
using UnityEngine;

public class FriendPointBehaviour : HumanNpcBehaviour {

  private const string EMOTION_CONTROLLER_PATH = "Prefabs/Particle/Emotion/EmoticonNode";

  private static EmotionController emotionControllerPrefab;

  public EmotionController npcEmotionController;

  [RuntimeInitializeOnLoadMethod]
  public static void Init() {
    emotionControllerPrefab = Resources.Load<EmotionController>(EMOTION_CONTROLLER_PATH);
  }

  protected override void Start() {
    base.Start();

    // Instantiate EmotionController an set it to child.
    npcEmotionController = MonoSingleton<GameObjectUtil>.Instance.AddChild<EmotionController>(gameObject, emotionControllerPrefab);
  }

  public void AddFriendPoint(int friendPoint) {
    // Points gained while not yet a friend start from zero. For example, 7 stored points with
    // IsFriend false, plus 3, gives 3, not 10.
    if (!NpcBean.IsFriend) {
      NpcBean.FriendPoint = 0;
    }
    NpcBean.FriendPoint += friendPoint;
    NpcBean.IsFriend = true;

    ShowFriendPointEmotion(friendPoint);
  }

  public void AddFriendPointForPlayer(string friendPointStr) {
    int friendPoint = int.Parse(friendPointStr);
    AddFriendPoint(friendPoint);
  }

  public void ShowFriendPointEmotion(int friendPoint) {
    npcEmotionController.SetFriendPoint(friendPoint);
  }
}
