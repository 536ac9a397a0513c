/*
 * Field-less bean for the sale shop behaviour, read and written with JsonUtility.
 */
using UnityEngine;

[System.Serializable]
public class NpcSaleShopBehaviourBean {

  public static NpcSaleShopBehaviourBean CreateFromJson(string jsonString) {
    return JsonUtility.FromJson<NpcSaleShopBehaviourBean>(jsonString);
  }

  public string SaveToString() {
    return JsonUtility.ToJson(this);
  }
}
