/*
 * Mini game settings from JSON: game type, time skip, friend point and item rewards, and quests to
 * unlock. The NpcBean property is not a serialized field and so does not appear in SaveToString.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NpcMiniGameBehaviourBean {

  public int miniGameType;
  public float timeSkip;

  public MiniGameFriendPointReceiveParserBean friendPointReceive;
  public List<ItemReceiveParserBean> itemReceives;
  public List<int> questIDsToUnlock;

  public NpcBean NpcBean { get; set; }

  public static NpcMiniGameBehaviourBean CreateFromJson(string jsonString) {
    return JsonUtility.FromJson<NpcMiniGameBehaviourBean>(jsonString);
  }

  public string SaveToString() {
    return JsonUtility.ToJson(this);
  }
}
