/*
 * Exposes game actions to Dialogue System Lua scripts: OnEnable registers the handler methods
 * under Lua names bound to this instance, and OnDisable unregisters them, so the functions are
 * callable only while the component is enabled. Handlers look up item, location, photo and quest
 * records by name in the Main managers' dictionaries and change them. They then push the data into
 * the dialogue database with PersistentDataManager.Apply, save through the SaveManager, or both.
 * Friend point handlers act on the FriendPointBehaviour of the current conversant or of a named
 * NPC in the scene.
 */
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.SequencerCommands;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class JallalixCustomLuaTemplate : MonoBehaviour
{
    void OnEnable()
    {
        // The lambda arguments only select which method and overload GetMethodInfo resolves; they
        // are never evaluated as a call.
        Lua.RegisterFunction("ItemAmountChange", this, SymbolExtensions.GetMethodInfo(() => ItemAmountChange(string.Empty, 0)));
        Lua.RegisterFunction("StartQuest", this, SymbolExtensions.GetMethodInfo(() => StartQuest(string.Empty)));
        Lua.RegisterFunction("EndQuest", this, SymbolExtensions.GetMethodInfo(() => EndQuest(string.Empty)));
        Lua.RegisterFunction("CheckEndQuest", this, SymbolExtensions.GetMethodInfo(() => CheckEndQuest(string.Empty)));
        Lua.RegisterFunction("DebugL", this, SymbolExtensions.GetMethodInfo(() => DebugL(string.Empty)));
        Lua.RegisterFunction("SetFriendPoint", this, SymbolExtensions.GetMethodInfo(() => SetFriendPoint(0)));
        Lua.RegisterFunction("StartFollow", this, SymbolExtensions.GetMethodInfo(() => StartFollow(string.Empty)));
        Lua.RegisterFunction("StopFollow", this, SymbolExtensions.GetMethodInfo(() => StopFollow(string.Empty)));
        Lua.RegisterFunction("AddNpcFriendPoint", this, SymbolExtensions.GetMethodInfo(() => AddNpcFriendPoint(string.Empty, 0)));
        Lua.RegisterFunction("AddGreetingFriendPoint", this, SymbolExtensions.GetMethodInfo(() => AddGreetingFriendPoint(0)));
        Lua.RegisterFunction("AddRemoveColumn", this, SymbolExtensions.GetMethodInfo(() => AddRemoveColumn(string.Empty, false)));
        // Passing three arguments binds the Lua name to the overload with an explicit delay, while
        // AddRemoveColumn gets the two-argument overload and its fixed 0.3 second wait.
        Lua.RegisterFunction("AddRemoveColumnDelay", this, SymbolExtensions.GetMethodInfo(() => AddRemoveColumn(string.Empty, false, 0)));
        Lua.RegisterFunction("AddRemoveMoney", this, SymbolExtensions.GetMethodInfo(() => AddRemoveMoney(0)));
        Lua.RegisterFunction("AddRemovePhoto", this, SymbolExtensions.GetMethodInfo(() => AddRemovePhoto(string.Empty, false)));
        Lua.RegisterFunction("ChangeScene", this, SymbolExtensions.GetMethodInfo(() => ChangeScene(string.Empty)));
    }

    void OnDisable()
    {
        Lua.UnregisterFunction("ItemAmountChange");        
        Lua.UnregisterFunction("ItemAmountChange");        
        Lua.UnregisterFunction("StartQuest");
        Lua.UnregisterFunction("EndQuest");
        Lua.UnregisterFunction("CheckEndQuest");
        Lua.UnregisterFunction("DebugL");
        Lua.UnregisterFunction("SetFriendPoint");
        Lua.UnregisterFunction("StartFollow");
        Lua.UnregisterFunction("StopFollow");
        Lua.UnregisterFunction("AddNpcFriendPoint");
        Lua.UnregisterFunction("AddGreetingFriendPoint");
        Lua.UnregisterFunction("AddRemoveColumn");
        Lua.UnregisterFunction("AddRemoveColumnDelay");
        Lua.UnregisterFunction("AddRemoveMoney");
        Lua.UnregisterFunction("AddRemovePhoto");
        Lua.UnregisterFunction("ChangeScene");
    }

    /// <summary>
    /// The amount is truncated toward zero by the int cast, so 2.7 adds 2 and -1.5 removes 1. An
    /// unknown item name throws from the dictionary lookup before anything changes.
    /// </summary>
    private void ItemAmountChange(string itemName, double amountChange)
    {
        var intAmountChange = (int)amountChange;
        var itemBean = GetItemBean(itemName);
        itemBean.Amount += intAmountChange;
        ItemTradeBean itemTradeBean = new ItemTradeBean(itemBean, intAmountChange, true);
        // Only gains show a toast; removals change the amount silently.
        if (intAmountChange > 0)
        {
            ToastDialog.ShowObtainItem(itemTradeBean);
        }
        PersistentDataManager.Apply();
        // Saving is skipped while a conversation is running.
        if (!Main.DialogueSystemController.IsConversationActive)
        {
            Main.SaveManager.Save(false);
        }
    }

    /// <summary>
    /// Like ItemAmountChange, this truncates the value and shows a toast only for gains, but it
    /// never saves.
    /// </summary>
    private void AddRemoveMoney(double moneyValue)
    {
        var intMoney = (int)moneyValue;
        Main.PlayerManager.Player.PlayerBean.Coin += intMoney;
        if (intMoney > 0)
        {
            ToastDialog.ShowObtainMoney(intMoney);
        }
        PersistentDataManager.Apply();
    }

    void AddRemoveColumn(string columnName, bool isAvailable)
    {
        AddRemoveColumn(columnName, isAvailable, 0.3);
    }

    void AddRemoveColumn(string columnName, bool isAvailable, double waitTimeToShowColumn)
    {
        var columnBean = Main.LocationManager.LocationPod.LocationDict[columnName];
        // This must be read before IsAvailable is overwritten: it is true only for a change from
        // unavailable to available, so re-enabling an already available column shows no obtain
        // toast.
        var isObtain = isAvailable && !columnBean.IsAvailable;
        columnBean.IsAvailable = isAvailable;
        if (isObtain)
        {
            MonoInstance<CoroutineUtil>.Instance.Wait(0.1f, r => { ToastDialog.ShowObtainColumn(columnBean); });
        }
        if (isAvailable)
        {
            Main.UIManager.columnPanel.OpenAndShowColumn(columnBean, (float)waitTimeToShowColumn);
        }
        // The index is the text after the last underscore, so "Col_7" gives 7 and runs Apply,
        // while "Col_25" skips it. A name without a numeric suffix makes int.Parse throw, after
        // the availability has already been changed.
        var columnIndex = int.Parse(columnName.Split('_').Last());
        var notMainColumn = columnIndex < 20;
        if (notMainColumn)
        {
            PersistentDataManager.Apply();
        }
        Main.SaveManager.Save(false);
    }

    void AddRemovePhoto(string photoName, bool isAvailable)
    {
        // Unlike columns, photos show no obtain toast and call no Apply; only the save follows.
        var photoBean = Main.LocationManager.LocationPod.PhotoDict[photoName];
        photoBean.IsAvailable = isAvailable;
        if (isAvailable)
        {
            Main.UIManager.generalRoot.tabletController.photoController.OpenAndShowPhoto(photoBean);
        }
        Main.SaveManager.Save(false);
    }

    ItemBean GetItemBean(string itemName)
    {
        return Main.ItemManager.ItemPod.ItemBeanDict[itemName];
    } 
    
    LocationBean GetColumnBean(string columnName)
    {
        return Main.LocationManager.LocationPod.LocationDict[columnName];
    }

    /// <summary>
    /// The quest becomes active with the current clock time as its timestamp. Its NPC records it as
    /// the current quest, and the pending assigned name is cleared.
    /// </summary>
    void StartQuest(string questName)
    {
        var questBean = GetQuestBean(questName);
        questBean.QuestState = QuestState.Active;
        questBean.QuestTimeStamp = Main.ClockManager.CurrentTime;

        var npcBean = questBean.NpcBean;
        npcBean.CurrentQuestName = questName; 
        npcBean.AssignQuestName = null;

        Main.UIManager.questLogController.UpdateTracker();        
        Main.GT200Manager.CheckHaveGT200ToFindNearest();
        PersistentDataManager.Apply();
    }

    void EndQuest(string questName)
    {
        var questBean = GetQuestBean(questName);
        questBean.QuestState = QuestState.Success;

        Main.UIManager.questLogController.UpdateTracker();

        var npcBean = questBean.NpcBean;
        npcBean.CurrentQuestName = string.Empty;
        npcBean.HasQuest = false;
        // Each required key item resets Lua variables named by the item name plus a counter from 1
        // to Amount. For an item "Key" with Amount 3, Key1, Key2 and Key3 are set to 0; an Amount
        // of 0 resets none.
        questBean.RequireKeyItemToClearList.ForEach(requireKeyItemToClearBean =>
        {
            var itemName =  requireKeyItemToClearBean.KeyItemBeanToClear.Name;
            for (int i = 1; i <= requireKeyItemToClearBean.Amount; i++)
            {
                DialogueLua.SetVariable($"{itemName}{i}", 0);
            }
        });

        PersistentDataManager.Apply();
    }

    /// <summary>
    /// The result is the quest's IsQuestInTime flag; the quest state is not checked here.
    /// </summary>
    bool CheckEndQuest(string questName)
    {
        return IsQuestInTime(questName);
    }

    bool IsQuestInTime(string questName)
    {
        var questBean = GetQuestBean(questName);
        return questBean.IsQuestInTime;
    }

    QuestBean GetQuestBean(string questName)
    {
        return Main.QuestManager.QuestPod.QuestBeanDict[questName];
    }

    void SetFriendPoint(double fpVal)
    {
        var intFpVal = (int)fpVal;
        Main.CharacterManager.CurrentConversantNpcGameObject.GetComponent<FriendPointBehaviour>().AddFriendPoint(intFpVal);
    }

    /// <summary>
    /// Only NPC controllers currently in the scene are searched; if none has the name, Find yields
    /// null and the points are dropped without error.
    /// </summary>
    void AddNpcFriendPoint(string npcName, double fpVal)
    {
        var intFpVal = (int)fpVal;
        var npcController = Main.NpcManager.NpcControllerInSceneList.Find(x => x.NpcBean.Name == npcName);
        if (npcController)
        {
            npcController.GetComponent<FriendPointBehaviour>().AddFriendPoint(intFpVal);
        }
    }

    void AddGreetingFriendPoint(double fpVal)
    {
        var intFpVal = (int)fpVal;
        // With the greeting buff, the points are multiplied by the buff's integer value, so 5
        // points with a value of 2 adds 10.
        if (Main.BuffManager.BuffBeanDict[BuffType.FriendPointGreetingMultiply].IsHave)
        {
            intFpVal *= Main.BuffManager.BuffBeanDict[BuffType.FriendPointGreetingMultiply].GetValueAsInt;
        }
        var friendPointBehaviour = Main.CharacterManager.CurrentConversantNpcGameObject.GetComponent<FriendPointBehaviour>();
        friendPointBehaviour.AddFriendPoint(intFpVal);
        // Execute runs after the points are added.
        friendPointBehaviour.Execute();
    }

    void DebugL(string text)
    {
        Debug.LogError(text);
    }

    void StartFollow(string npcName)
    {
        Main.NpcManager.StartFollow(npcName);
    }

    void StopFollow(string npcName)
    {
        // Stopping is deferred by 0.1 seconds through the coroutine helper, while StartFollow acts
        // at once.
        MonoInstance<CoroutineUtil>.Instance.Wait(0.1f, x => Main.NpcManager.StopFollow(npcName));
    }

    void ChangeScene(string sceneType)
    {
        // The scene type string is converted to the SceneType enum and handed to the navigation
        // manager to load.
        SceneType sceneTypeValue = EnumUtil.ConvertToEnum<SceneType>(sceneType);
        Main.NavigationManager.LoadSceneFromActiveSceneController(sceneTypeValue);
    }
}
