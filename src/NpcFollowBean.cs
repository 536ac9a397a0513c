/*
 * Follow settings for an NPC, using JsonUtility: priority, scenes where following is excluded, and
 * player speed.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NpcFollowBean {
  public int followPriority;
  public List<string> followerExceptionScenes;
  public float playerSpeed;

  public static NpcFollowBean CreateFromJson(string jsonString) {
    return JsonUtility.FromJson<NpcFollowBean>(jsonString);
  }

  public string SaveToString() {
    return JsonUtility.ToJson(this);
  }
}
