/*
 * Builds an NpcBean from a Dialogue System Actor. The actor's fields are indexed by title, and
 * required fields are read directly while the five behaviour fields fall back to an empty string.
 * The string overload parses the NPC type number, reads the item ID lists from a dataList JSON
 * array and deserializes the behaviour beans with JsonUtility. It also turns location conditions
 * into map beans and links the mini game bean back to the finished NpcBean.
 */
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using System.Linq;
using UnityEngine;

public static class NpcBeanFactory {

  public static NpcBean Create(Actor actor) {
    // ToDictionary throws ArgumentException if two fields share a title.
    var fieldDict = actor.fields.ToDictionary(field => field.title);

    // These behaviour fields may be absent from the actor. A missing one is passed on as an empty
    // string rather than failing the lookup.
    var giveBehaviourBeanJson = GetStringValueWithHaveDefaultValue(fieldDict, "giveBehaviour");
    var buyShopBehaviourBeanJson = GetStringValueWithHaveDefaultValue(fieldDict, "buyShopBehaviour");
    var saleShopBehaviourBeanJson = GetStringValueWithHaveDefaultValue(fieldDict, "saleShopBehaviour");
    var miniGameBehaviourBeanJson = GetStringValueWithHaveDefaultValue(fieldDict, "miniGameBehaviour");
    var followBeanJson = GetStringValueWithHaveDefaultValue(fieldDict, "followBean");

    // The remaining fields are required, and the indexer throws KeyNotFoundException when one is
    // absent.
    return NpcBeanFactory.Create(
        actor.id
        , actor.Name
        , fieldDict["prerenderPath"].value
        , fieldDict["npcType"].value
        , fieldDict["favoriteItemIDs"].value
        , fieldDict["unlikeItemIDs"].value
        , fieldDict["friendPointBean"].value
        , fieldDict["locationConditions"].value
        , giveBehaviourBeanJson
        , buyShopBehaviourBeanJson
        , saleShopBehaviourBeanJson
        , miniGameBehaviourBeanJson
        , followBeanJson
    );
  }

  private static string GetStringValueWithHaveDefaultValue(Dictionary<string, Field> fieldDict, string key) {
    return fieldDict.ContainsKey(key) ? fieldDict[key].value : string.Empty;
  }

  public static NpcBean Create(
       int id
     , string name
     , string prerenderPath
     , string npcTypeStr
     , string favoriteItemIDsStr
     , string unlikeItemIDsStr
     , string friendPointBeanJson
     , string locationConditionsParserBeanJson
     , string giveBehaviourBeanJson
     , string buyShopBehaviourBeanJson
     , string saleShopBehaviourBeanJson
     , string miniGameBehaviourBeanJson
     , string followBeanJson
  ) {
    // int.Parse throws FormatException on a non-numeric npcType, before EnumUtil maps the number
    // to NpcType.
    var npcTypeInt = int.Parse(npcTypeStr);
    var npcType = EnumUtil.ConvertToEnum<NpcType>(npcTypeInt);

    // Deserialize "data" should be string that contains [{"value":1},{"value":2}]
    // And just can't use JsonUtility.FromJson<NpcTypeBean>("{ \"dataList\": [{'value':1},{'value':2}] }"];
    var favoriteJsonList = new JSONObject(favoriteItemIDsStr)
                           .GetField("dataList")
                           .GetJsonObjectList();
    // Each entry of the dataList array becomes one integer ID, in array order.
    var favoriteItemIDs = favoriteJsonList.Select(json => json.GetInteger()).ToList();

    var unlikeJsonList = new JSONObject(unlikeItemIDsStr)
                         .GetField("dataList")
                         .GetJsonObjectList();
    var unlikeItemIDs = unlikeJsonList.Select(json => json.GetInteger()).ToList();

    var npcBeanParams = new NpcBeanParams(
        id
        , name
        , prerenderPath
        , npcType
        , favoriteItemIDs
        , unlikeItemIDs
    );

    var friendPointBean = FriendPointBean.CreateFromJson(friendPointBeanJson);

    // Only the locationConditions list is taken from the deserialized wrapper.
    var locationConditionParserBeanList = LocationConditionParserBeanPod.CreateFromJson(locationConditionsParserBeanJson).locationConditions;
    var locationConditionBeanList = CreateMapLocationConditionBeanList(locationConditionParserBeanList);

    var giveBehaviourBean = NpcGiveBehaviourBean.CreateFromJson(giveBehaviourBeanJson);
    var buyShopBehaviourBean = NpcBuyShopBehaviourBean.CreateFromJson(buyShopBehaviourBeanJson);
    var saleShopBehaviourBean = NpcSaleShopBehaviourBean.CreateFromJson(saleShopBehaviourBeanJson);
    var miniGameBehaviourBean = NpcMiniGameBehaviourBean.CreateFromJson(miniGameBehaviourBeanJson);
    var followBean = NpcFollowBean.CreateFromJson(followBeanJson);

    var npcBean = new NpcBean(
        npcBeanParams
        , friendPointBean
        , locationConditionBeanList
        , giveBehaviourBean
        , buyShopBehaviourBean
        , saleShopBehaviourBean
        , miniGameBehaviourBean
        , followBean
    );

    // The back-reference gives the mini game bean its owning NpcBean, which it needs once it is
    // held apart from the NPC. It is set only when deserialization produced a bean.
    if (miniGameBehaviourBean != null) {
      miniGameBehaviourBean.NpcBean = npcBean;
    }

    return npcBean;
  }

  public static List<MapLocationConditionBean> CreateMapLocationConditionBeanList(List<LocationConditionParserBean> locationConditionParserBeanList) {
    // Gives one map condition per parser bean, in the same order.
    return locationConditionParserBeanList.Select(CreateMapLocationConditionBean).ToList();
  }

  public static MapLocationConditionBean CreateMapLocationConditionBean(LocationConditionParserBean locationConditionParserBean) {
    // The rotation is stored as Euler angles in the parser bean and converted to a Quaternion
    // here.
    var mapLocationBean = new MapLocationBean(
      locationConditionParserBean.location
      , locationConditionParserBean.position
      , Quaternion.Euler(locationConditionParserBean.rotation)
    );

    // ConditionFactory builds the condition from the whole parser bean. The time range is passed
    // on separately.
    var condition = ConditionFactory.Create(locationConditionParserBean);

    return new MapLocationConditionBean(mapLocationBean, condition, locationConditionParserBean.timeRange);
  }
}
