/*
 * Field-less bean for the give behaviour, read and written with JsonUtility like the other
 * behaviour beans.
 */
using UnityEngine;

[System.Serializable]
public class NpcGiveBehaviourBean {

  public static NpcGiveBehaviourBean CreateFromJson(string jsonString) {
    return JsonUtility.FromJson<NpcGiveBehaviourBean>(jsonString);
  }

  public string SaveToString() {
    return JsonUtility.ToJson(this);
  }
}
