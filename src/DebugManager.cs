/*
 * Cheat and test shortcuts. While the debug flag is on, Update polls the keyboard every frame, and
 * each pressed key calls one public method that edits game state held by Main's managers: item
 * amounts, coins, the clock, quests, location unlocks and NPC friend points. The debug and
 * skip-mode flags live as Dialogue System Lua variables rather than fields, so they are read fresh
 * on every access. Awake reads the debug flag only once to switch Unity logging.
 */
using System.Linq;
using LunarConsolePlugin;
using PixelCrushers.DialogueSystem;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class DebugManager : MonoBehaviour
{
    [SerializeField]
    private LunarConsole lunarConsole;
    /// <summary>
    /// Remembers whether the speed boost is on, so IncreaseSpeed can flip between boosted and
    /// normal values.
    /// </summary>
    private bool isDebugSpeed;

    /// <summary>
    /// Public flag that only SetSave changes; this class toggles and logs it but never reads it
    /// otherwise.
    /// </summary>
    public bool isDebugNotSave = false;

    public bool IsDebug
    {
        // Reads the Lua variable on each access, so a value changed elsewhere in the Lua store
        // takes effect at the next Update check.
        get => DialogueLua.GetVariable("isDebug").AsBool;
        set
        {
            DialogueLua.SetVariable("isDebug", value);
            // The LunarConsole component is enabled or disabled along with the flag; Unity logging
            // is not changed here, only in Awake.
            lunarConsole.enabled = value;
        }
    }

    public bool IsSkipMode
    {
        get => DialogueLua.GetVariable("isSkipMode").AsBool;
        set
        {
            DialogueLua.SetVariable("isSkipMode", value);
        }
    }

    void Awake ()
    {
        // Evaluated once at startup, so logging keeps this setting even if IsDebug is toggled
        // later through OpenDebugMode.
        Debug.unityLogger.logEnabled = IsDebug;
    }

    void Update ()
    {
        // Each key has its own if, so several keys pressed in the same frame all run, in the order
        // listed here. No key in this loop calls OpenDebugMode.
        if (IsDebug)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                IncreaseSpeed();
            }
            if (Input.GetKeyDown(KeyCode.C))
            {
                ClearData();
            }
            if (Input.GetKeyDown(KeyCode.I))
            {
                GetItem();
            }
            if (Input.GetKeyDown(KeyCode.O))
            {
                GetSeed();
            }
            if (Input.GetKeyDown(KeyCode.P))
            {
                GetTool();
            }
            if (Input.GetKeyDown(KeyCode.K))
            {
                GetKey();
            }
            if (Input.GetKeyDown(KeyCode.E))
            {
                GetEquipment();
            }
            if (Input.GetKeyDown(KeyCode.L))
            {
                RemoveItemSeed();
            }
            if (Input.GetKeyDown(KeyCode.Semicolon))
            {
                RemoveKey();
            }
            if (Input.GetKeyDown(KeyCode.LeftBracket))
            {
                RemoveTool();
            }
            if (Input.GetKeyDown(KeyCode.M))
            {
                GetMoney();
            }
            if (Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8))
            {
                SkipTime8Hour();
            }
            if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
            {
                SkipTime1Day();
            }
            if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
            {
                SkipTime3Hour();
            }
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                SetSave();
            }
            if (Input.GetKeyDown(KeyCode.Q))
            {
                QuestSuccess();
            }
            if (Input.GetKeyDown(KeyCode.G))
            {
                GlyphSuccess();
            }
            if (Input.GetKeyDown(KeyCode.H))
            {
                UnlockAllPhoto();
            }
            if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
            {
                // Key 2 adds 10 friend points to every NPC and key 0 adds 100; each press adds
                // again, so three presses of 2 give +30.
                AddFriendPointAllNpc(10);
            }
            if (Input.GetKeyDown(KeyCode.Alpha0) || Input.GetKeyDown(KeyCode.Keypad0))
            {
                AddFriendPointAllNpc(100);
            }
            if (Input.GetKeyDown(KeyCode.R))
            {
                RandomQuestAgain();
            }
            if (Input.GetKeyDown(KeyCode.A))
            {
                SkipTutorial();
            }
            if (Input.GetKeyDown(KeyCode.Z))
            {
                OpenSkipMode();
            }
            if (Input.GetKeyDown(KeyCode.T))
            {
                EndGameItem();
            }
        }
    }

    public void EndGameItem ()
    {
        // Sets fixed amounts on these named items by dictionary lookup; the last one is set to 0,
        // not 20.
        Main.ItemManager.ItemPod.ItemBeanDict["key_item_trash_neng"].Amount = 20;
        Main.ItemManager.ItemPod.ItemBeanDict["key_item_seatrash_neng"].Amount = 20;
        Main.ItemManager.ItemPod.ItemBeanDict["key_item_peter_neng"].Amount = 20;
        Main.ItemManager.ItemPod.ItemBeanDict["key_item_tree_neng"].Amount = 0;
    }

    public void SetSave()
    {
        isDebugNotSave = !isDebugNotSave;
        Debug.Log("Not Save :" + isDebugNotSave);
    }

    public void IncreaseSpeed ()
    {
        isDebugSpeed = !isDebugSpeed;
        // On: movement multiplier 10 and agent acceleration 100. Off: 1 and 40. Both values follow
        // the same flag.
        Main.CharacterManager.DebugMovementSpeedMultiply.Value = isDebugSpeed ? 10 : 1;
        Main.CharacterManager.PlayerMovement.agent.acceleration = isDebugSpeed ? 100 : 40;
        Debug.Log("Speed");
    }

    public void ClearData()
    {
        Main.SaveManager.Reset();
        Debug.Log("ClearData");
    }

    public void OpenDebugMode()
    {
        IsDebug = !IsDebug;
        Debug.Log("DebugMode : " + IsDebug);
    }

    public void OpenSkipMode()
    {
        IsSkipMode = !IsSkipMode;
        Debug.Log("SkipMode : " + IsSkipMode);
    }

    public void GetItem()
    {
        // Overwrites rather than adds, so a consumable at 150 drops to 99 and one at 3 rises to
        // 99.
        Main.ItemManager.ItemPod.ItemBeanList.FindAll(x => x.ItemType == ItemType.Consumable)
            .ForEach(item => item.Amount = 99);
        Debug.Log("Item 99 ");
    }

    public void GetSeed()
    {
        Main.ItemManager.ItemPod.ItemBeanList.FindAll(x => x.ItemType == ItemType.Seed)
            .ForEach(item => item.Amount = 99);
        Debug.Log("Seed 99 ");
    }

    public void GetKey()
    {
        // Adds one per press to key items whose name lacks "tool", so 2 becomes 3; tool-named
        // items are left to GetTool and RemoveTool.
        Main.ItemManager.ItemPod.ItemBeanList.FindAll(x => x.ItemType == ItemType.Key && !x.Name.Contains("tool"))
            .ForEach(item => item.Amount += 1);
        Debug.Log("Key +1 ");
    }

    public void GetTool()
    {
        // Matches on the name alone, whatever the item type, and sets each match to exactly 1.
        Main.ItemManager.ItemPod.ItemBeanList.FindAll(x => x.Name.Contains("tool"))
            .ForEach(item => item.Amount = 1);
        Debug.Log("Tool 1 ");
    }
    public void GetEquipment()
    {
        Main.ItemManager.ItemPod.ItemBeanList.FindAll(x => x.ItemType == ItemType.Equipment)
            .ForEach(item => item.Amount = 1);
        Debug.Log("Equipment 1 ");
    }

    public void RemoveItemSeed()
    {
        var predicate = new System.Predicate<ItemBean>(item =>
        item.ItemType == ItemType.Consumable ||
        item.ItemType == ItemType.Seed);
        Main.ItemManager.ItemPod.ItemBeanList.FindAll(predicate)
            .ForEach(item => item.Amount = 0);
        Debug.Log("ItemSeed 0 ");
    }

    public void RemoveKey()
    {
        // Clears every Key item, tool-named ones included, unlike GetKey, which skips them.
        Main.ItemManager.ItemPod.ItemBeanList.FindAll(item => item.ItemType == ItemType.Key)
            .ForEach(item => item.Amount = 0);
        Debug.Log("Key 0 ");
    }

    public void RemoveTool()
    {
        Main.ItemManager.ItemPod.ItemBeanList.FindAll(x => x.Name.Contains("tool"))
            .ForEach(item => item.Amount = 0);
        Debug.Log("Tool 0 ");
    }

    public void GetMoney()
    {
        // Adds 1000000 on each press, so two presses starting from 500 give 2000500.
        Main.PlayerManager.Player.PlayerBean.Coin += 1000000;
        Debug.Log("Money 1000000");
    }

    public void SkipTime8Hour()
    {
        // Passes 8 to the clock's TimeSkip. The 1-day and 3-hour variants pass 24 and 3.
        Main.ClockManager.TimeSkip(8);
        Debug.Log("Skip 8 hour");
    }
    public void SkipTime1Day()
    {
        Main.ClockManager.TimeSkip(24);
        Debug.Log("Skip 1 day");
    }
    public void SkipTime3Hour()
    {
        Main.ClockManager.TimeSkip(3);
        Debug.Log("Skip 3 hour");
    }

    public void QuestSuccess()
    {
        // Only quests that are currently Active are closed. Each is marked Success, tracking is
        // turned off for it, and its NPC is freed to take a new quest.
        Main.QuestManager.QuestPod.QuestBeanList.FindAll(quest => quest.QuestState == QuestState.Active).ForEach(questBean =>
        {
            questBean.QuestState = QuestState.Success;
            // DontRequireReceiver lets the broadcast go out without error even when no component
            // handles OnQuestTrackingDisabled.
            DialogueManager.Instance.BroadcastMessage("OnQuestTrackingDisabled", questBean.Name, SendMessageOptions.DontRequireReceiver);

            var npcBean = questBean.NpcBean;
            npcBean.CurrentQuestName = string.Empty;
            npcBean.HasQuest = false;

            questBean.RequireKeyItemToClearList.ForEach(requireKeyItemToClearBean =>
            {
                var keyItemName = requireKeyItemToClearBean.KeyItemBeanToClear.Name;
                // Counts from 1 up to Amount inclusive: a required item named X with Amount 3
                // zeroes the Lua variables X1, X2 and X3, and Amount 0 zeroes none.
                for (var i = 1; i <= requireKeyItemToClearBean.Amount; ++i)
                {
                    DialogueLua.SetVariable(keyItemName + i, 0);
                }
            });
        });
        // Called once after the loop rather than per quest, then the quest tracker UI is
        // refreshed.
        PersistentDataManager.Apply();
        Main.UIManager.questLogController.UpdateTracker();
        Debug.Log("Quest Success");
    }

    public void GlyphSuccess()
    {
        // ToList copies the values before ForEach. Every glyph becomes available, then
        // PersistentDataManager.Apply runs as in QuestSuccess.
        Main.LocationManager.LocationPod.GlyphDict.Values.ToList().ForEach(glyph => glyph.IsAvailable = true);
        PersistentDataManager.Apply();
        Debug.Log("Glyph Success");
    }

    public void UnlockAllPhoto()
    {
        Main.LocationManager.LocationPod.PhotoDict.Values.ToList().ForEach(photo => photo.IsAvailable = true);
        PersistentDataManager.Apply();
        Debug.Log("Glyph Success");
    }

    public void AddFriendPointAllNpc(int fp)
    {
        // Marks every NPC as a friend whatever its points, and adds fp to its current total.
        Main.NpcManager.NpcPod.NpcBeanList.ForEach(npc => 
        {
            npc.FriendPoint += fp;
            npc.IsFriend = true;
        });

        Debug.Log("fp" + fp);
    }

    public void AddFriendPointNpc(int id, int fp)
    {
        // Find returns the first NPC with this ID. An unknown ID changes nothing and logs nothing.
        var npcBean = Main.NpcManager.NpcPod.NpcBeanList.Find(npc => npc.ID == id);
        if (npcBean != null)
        {
            npcBean.FriendPoint += fp;
            npcBean.IsFriend = true;
            Debug.Log(id + "/fp" + fp);
        }
    }

    public void RandomQuestAgain()
    {
        Main.NpcManager.NpcPod.NpcBeanList.ForEach(npc =>
        {
            // Every NPC is set to want a quest with none assigned.
            npc.CurrentQuestName = string.Empty;
            npc.HasQuest = true;
        });
        // Every quest whose name contains "greeting", except quest_welcome_to_fs, goes back to
        // Unassigned.
        Main.QuestManager.QuestPod.QuestBeanList
            .FindAll(q => q.Name != "quest_welcome_to_fs" && q.Name.Contains("greeting"))
            .ForEach(q => q.QuestState = QuestState.Unassigned);

        // Advancing a day goes through SkipTime1Day, so this call also logs "Skip 1 day".
        SkipTime1Day();
        Debug.Log("Random quest again");
    }

    public void SkipTutorial ()
    {
        // Marks the two opening quests Success and sets the bus ticket item to exactly 1. Any
        // running conversation is then stopped.
        Main.QuestManager.QuestPod.QuestBeanDict["quest_welcome_to_fs"].QuestState = QuestState.Success;
        Main.QuestManager.QuestPod.QuestBeanDict["quest_sister_1"].QuestState = QuestState.Success;
        Main.ItemManager.ItemPod.ItemBeanDict["tool_item_busticket"].Amount = 1;
        if (Main.DialogueSystemController.IsConversationActive)
        {
            Main.DialogueSystemController.StopConversation();
        }
    }
}
