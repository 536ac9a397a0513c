/*
 * Settings for an NPC buy shop, read and written with JsonUtility: items on offer with unlock
 * conditions, panel kind and title.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NpcBuyShopBehaviourBean {

  public List<NpcItemBuyBehaviourParserBean> items;
  public bool isEquipmentPanel;
  public string titleName;

  public static NpcBuyShopBehaviourBean CreateFromJson(string jsonString) {
    return JsonUtility.FromJson<NpcBuyShopBehaviourBean>(jsonString);
  }

  public string SaveToString() {
    return JsonUtility.ToJson(this);
  }
}
