using System;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;

/// <summary>
/// NPC Bean chứa data của Npc từ file json và các biến
/// </summary>
public class NpcBean {
    /// <summary>
    /// Số friendpoint tối đa trong game
    /// </summary>
    private const int FRIEND_POINT_MAXIMUM = 200;

    

    /// <summary>
    /// Key của FP trong PixelCrushers
    /// </summary>
    private const string FRIEND_POINT_KEY = "currentFriendPoint";

    /// <summary>
    /// FavoriteItems and UnlikeItems stay null until SetDependItems runs.
    /// </summary>
    public NpcBean(NpcBeanParams npcBeanParams,
                    FriendPointBean friendPointBean,
                    List<MapLocationConditionBean> mapLocationConditionBeanList,
                    NpcGiveBehaviourBean giveBehaviour,
                    NpcBuyShopBehaviourBean buyShopBehaviour,
                    NpcSaleShopBehaviourBean saleShopBehaviour,
                    NpcMiniGameBehaviourBean miniGameBehaviour,
                    NpcFollowBean npcFollowBean) {
        ID = npcBeanParams.ID;
        Name = npcBeanParams.Name;
        PrerenderPath = npcBeanParams.PrerenderPath;
        NpcType = npcBeanParams.NpcType;
        FavoriteItemIDs = npcBeanParams.FavoriteItemIDs;
        UnlikeItemIDs = npcBeanParams.UnlikeItemIDs;
        FriendPointBean = friendPointBean;
        MapLocationConditionBeanList = mapLocationConditionBeanList;
        GiveBehaviour = giveBehaviour;
        BuyShopBehaviour = buyShopBehaviour;
        SaleShopBehaviour = saleShopBehaviour;
        MiniGameBehaviour = miniGameBehaviour;
        FollowBean = npcFollowBean;
    }

    /// <summary>
    /// Maximum số FP được tặng mỗi ngày
    /// </summary>
    /// <value></value>
    public static int MaxSendGiftFriendPointPerDay { get => Main.LuaConstantVariableManager.MaxSendGiftFriendPointPerDay; }

    /// <summary>
    /// Key của thông tin bạn bè trong PixelCrushers
    /// </summary>
    private const string IS_FRIEND_KEY = "isFriend";

    /// <summary>
    /// Key của ngày làm bạn trong PixelCrushers
    /// </summary>
    private const string FRIEND_DATE_KEY = "friendDate";

    /// <summary>
    /// Key của việc không nói chuyện trong PixelCrushers
    /// </summary>
    private const string DAY_NO_INTERACT_KEY = "dayNoInterfact";

    /// <summary>
    /// Key của FP đã tặng trong ngày hôm đó trong PixelCrushers
    /// </summary>
    private const string SEND_GIFT_FRIEND_POINT_AT_DAY_KEY = "sendGiftFriendPointAtDay";

    /// <summary>
    /// Key của quest hiện tại trong PixelCrushers
    /// </summary>
    private const string CURRENT_QUEST_KEY = "currentQuest";
    
    /// <summary>
    /// key của quest gần nhất nhưng có thể là chưa nhận trong Pixel Crushers.
    /// </summary>
    private const string ASSIGN_QUEST_KEY = "assginQuest";

    /// <summary>
    /// Key của việc có đi theo player hay không trong PixelCrushers
    /// </summary>
    private const string IS_FOLLOW_KEY = "isFollow";

    /// <summary>
    /// Key của việc có quest cho npc
    /// </summary>
    private const string HAS_QUEST = "hasQuest";

    /// ID NPC
    public int ID { get; private set; }

    /// Tên NPC
    public string Name { get; private set; }

    /// Đường dẫn đồ thị của chân dung UI
    public string PrerenderPath { get; private set; }

    /// Loại NPC
    public NpcType NpcType { get; private set; }

    /// Bean dung lương FriendPoint: tối thiểu, mất sau x ngày, giảm bao nhiêu
    /// </summary>
    /// <value></value>
    public FriendPointBean FriendPointBean { get; private set; }

    /// Danh sách các ID vật phẩm NPC thích
    public List<int> FavoriteItemIDs { get; private set; }

    /// Danh sách vật phẩm NPC thích
    public List<ItemBean> FavoriteItems { get; private set; }

    /// Danh sách các ID vật phẩm NPC ghét
    public List<int> UnlikeItemIDs { get; private set; }

    /// Danh sách vật phẩm NPC ghét
    public List<ItemBean> UnlikeItems { get; private set; }

    /// Danh sách vị trí di chuyển đến vào bataja tùy quan hệ
    public List<MapLocationConditionBean> MapLocationConditionBeanList { get; private set; }

    /// Bean tùy chọn tặng quà cho NPC
    public NpcGiveBehaviourBean GiveBehaviour { get; private set; }

    /// Bean tùy chọn mua bán với NPC
    public NpcBuyShopBehaviourBean BuyShopBehaviour { get; private set; }

    /// Bean tùy chọn mua bán với NPC
    public NpcSaleShopBehaviourBean SaleShopBehaviour { get; private set; }

    public NpcMiniGameBehaviourBean MiniGameBehaviour { get; private set; }

    /// <summary>
    /// Stored in the Dialogue System Lua actor table keyed by Name, so Name must match an actor
    /// there. Example: minimum 0, value 195 plus 10 stores 200.
    /// </summary>
    public int FriendPoint {
        get {
            return DialogueLua.GetActorField(Name, FRIEND_POINT_KEY).AsInt;
        }
        set {
            // FriendPointBean must be set before the first write.
            var nextValue = Mathf.Clamp(value, FriendPointBean.minimumFriendPoint, FRIEND_POINT_MAXIMUM);
            DialogueLua.SetActorField(Name, FRIEND_POINT_KEY, nextValue);
        }
    }

    public bool IsFriend {
        get {
            return DialogueLua.GetActorField(Name, IS_FRIEND_KEY).AsBool;
        }
        set {
            // The old value is read first, so FriendDate is stamped only on a false-to-true
            // change. Setting true again keeps the first date.
            var isCurrentFriend = IsFriend;
            DialogueLua.SetActorField(Name, IS_FRIEND_KEY, value);
            if (!isCurrentFriend) {
                if (value) {
                    FriendDate = Main.ClockManager.CurrentTime;
                }
            }
        }
    }

    public DateTime FriendDate {
        get {
            var dateString = DialogueLua.GetActorField(Name, FRIEND_DATE_KEY).AsString;
            var isParse = DateTime.TryParse(dateString, out var result);
            // A missing or unparsable field reads as DateTime.MinValue. ToString and TryParse both
            // use the current culture, so a culture change can lose the date.
            return !isParse ? DateTime.MinValue : result;
        }
        set {
            DialogueLua.SetActorField(Name, FRIEND_DATE_KEY, value.ToString());
        }
    }

    public int DayNoInteract {
        get {
            return DialogueLua.GetActorField(Name, DAY_NO_INTERACT_KEY).AsInt;
        }
        set {
            DialogueLua.SetActorField(Name, DAY_NO_INTERACT_KEY, value);
        }
    }

    public int SendGiftFriendPointAtDay {
        get {
            return DialogueLua.GetActorField(Name, SEND_GIFT_FRIEND_POINT_AT_DAY_KEY).AsInt;
        }
        set {
            DialogueLua.SetActorField(Name, SEND_GIFT_FRIEND_POINT_AT_DAY_KEY, value);
        }
    }

    public string CurrentQuestName {
        get {
            return DialogueLua.GetActorField(Name, CURRENT_QUEST_KEY).AsString;
        }
        set {
            DialogueLua.SetActorField(Name, CURRENT_QUEST_KEY, value);
        }
    }

    public string AssignQuestName {
        get {
            var result = DialogueLua.GetActorField(Name, ASSIGN_QUEST_KEY);
            // An unset field is written as an empty string on first read, so callers get ""
            // instead of a missing value.
            if (!result.HasReturnValue) {
                DialogueLua.SetActorField(Name, ASSIGN_QUEST_KEY, string.Empty);
            }
            return DialogueLua.GetActorField(Name, ASSIGN_QUEST_KEY).AsString;
        }
        set {
            DialogueLua.SetActorField(Name, ASSIGN_QUEST_KEY, value);
        }
    }

    /// <summary>
    /// List các lựa chọn đặt vị trí di chuyển theo giờ, thời gian, mùa
    /// </summary>
    /// <returns></returns>
    public MapLocationConditionBean CurrentMapLocationConditionBean {
        get {
            var toCheckConditionBean = ToCheckConditionCreator.GetCurrentToCheckConditionBean();
            return GetMapLocaitonConditionBeanByToCheckCondition(toCheckConditionBean);
        }
    }

    public MapLocationConditionBean EndHourMapLocationConditionBean {
        get {
            var toCheckConditionBean = ToCheckConditionCreator.GetEndHourToCheckConditionBean();
            return GetMapLocaitonConditionBeanByToCheckCondition(toCheckConditionBean);
        }
    }

    /// <summary>
    /// Lấy vị trí đến dựa trên thời gian.
    /// </summary>
    /// <param name="toCheckConditionBean"></param>
    /// <returns></returns>
    private MapLocationConditionBean GetMapLocaitonConditionBeanByToCheckCondition(IToCheckConditionBean toCheckConditionBean) {
        // When any quest location condition is active, the default list is skipped entirely. A
        // non-matching quest condition then yields the empty bean.
        var mapLocationConditionBean = GetMapLocationQuestCondition();
        // Callers get an empty bean, never null, when nothing matches.
        var value = MapLocationConditionBean.GetEmptyMapLocationConditionBean();
        var isQuestLocationConditionActivated = mapLocationConditionBean.IsNotNull();
        if (isQuestLocationConditionActivated) {
            var isMatch = mapLocationConditionBean.IsMatchCondition(toCheckConditionBean);
            if (isMatch) {
                value = mapLocationConditionBean;
            }
        } else {
            var defaultMapLocationCondition = GetDefaultMapLocationCondition(toCheckConditionBean);
            var isDefaultConditionMatching = defaultMapLocationCondition.IsNotNull();
            if (isDefaultConditionMatching) {
                value = defaultMapLocationCondition;
            }
        }
        return value;
    }

    private MapLocationConditionBean GetMapLocationQuestCondition() {
        var locationQuestConditions = NpcManager.FindAllIsQuestCondition(this);
        return locationQuestConditions.Find(mapLocationConditionBean => {
            // Every entry from FindAllIsQuestCondition must hold a QuestCondition, or this cast
            // throws. The first match wins.
            return ((QuestCondition)mapLocationConditionBean.Condition).IsQuestMatchCondition();
        });
    }

    private MapLocationConditionBean GetDefaultMapLocationCondition(IToCheckConditionBean toCheckConditionBean) {
        // The first match in list order wins, so list order sets priority.
        return MapLocationConditionBeanList.Find(mapLocationConditionBean => {
            return mapLocationConditionBean.IsMatchCondition(toCheckConditionBean);
        });
    }

    public NpcFollowBean FollowBean { get; private set; }

    public bool IsFollow {
        get {
            return DialogueLua.GetActorField(Name, IS_FOLLOW_KEY).AsBool;
        }
        set {
            DialogueLua.SetActorField(Name, IS_FOLLOW_KEY, value);
        }
    }

    public bool IsContact {
        get {
            return NpcType == NpcType.Contact;
        }
    }

    public bool IsNone {
        get {
            return NpcType == NpcType.None;
        }
    }

    public bool HasQuest {
        get {
            var result = DialogueLua.GetActorField(Name, HAS_QUEST);
            // HasQuest counts as true until set, and the first read writes that default.
            if (!result.HasReturnValue) {
                DialogueLua.SetActorField(Name, HAS_QUEST, true);
            }
            return DialogueLua.GetActorField(Name, HAS_QUEST).AsBool;
        }
        set {
            DialogueLua.SetActorField(Name, HAS_QUEST, value);
        }
    }

    /// <summary>
    /// Map ID vào vật phẩm dependecy
    /// </summary>
    /// <param name="itemPod"></param>
    public void SetDependItems(ItemPod itemPod) {
        // Every ID must exist in ItemBeanIdDict, or this throws KeyNotFoundException.
        FavoriteItems = FavoriteItemIDs.Select((int itemID) => {
            return itemPod.ItemBeanIdDict[itemID];
        }).ToList();
        UnlikeItems = UnlikeItemIDs.Select((int itemID) => {
            return itemPod.ItemBeanIdDict[itemID];
        }).ToList();
    }

    /// <summary>
    /// Cập nhật ngày không tương tác
    /// </summary>
    public void IncreaseDayNoInteract() {
        // With this buff active, the day is not counted at all.
        if (!Main.BuffManager.BuffBeanDict[BuffType.ChangeDayNoDecreaseFp].IsHave) {
            // This method never resets DayNoInteract. With dayToDecrease 3 and decreasePerTime 5,
            // the third call and every later one each subtract 5.
            if ((DayNoInteract += 1) >= FriendPointBean.dayToDecrease) {
                FriendPoint -= FriendPointBean.decreasePerTime;
            }
        }
    }

    /// <summary>
    /// Thêm FP tặng quà trong ngày
    /// </summary>
    /// <param name="sumSendGiftFriendPoint"></param>
    public void AddSendGiftFriendPoint(int sumSendGiftFriendPoint) {
        var prevSendGiftFriendPoint = SendGiftFriendPointAtDay;
        int buffMaxGiftPerDay = 0;
        var buffIncreaseMaxGive = Main.BuffManager.BuffBeanDict[BuffType.IncreaseMaxGivePerDay];
        if (buffIncreaseMaxGive.IsHave) {
            buffMaxGiftPerDay = buffIncreaseMaxGive.GetValueAsInt;
        }
        // Example: daily max 30, 25 already given, buff 10 leaves 15. A 20-point gift adds only
        // 15. A negative result lowers FriendPoint.
        var remainFriendPoint = MaxSendGiftFriendPointPerDay - prevSendGiftFriendPoint + buffMaxGiftPerDay;
        var nextSumGiftFriendPoint = Mathf.Min(sumSendGiftFriendPoint, remainFriendPoint);
        var prevFp = FriendPoint;
        FriendPoint += nextSumGiftFriendPoint;
        // This is measured after clamping, so points lost to the 200 cap or the minimum do not
        // count toward today's total.
        var realFriendPoint = FriendPoint - prevFp;
        SendGiftFriendPointAtDay += realFriendPoint;
    }
}
