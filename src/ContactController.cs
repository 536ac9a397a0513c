/*
 * Opens the contact list. It takes the NPCs from the NPC pod, leaves out a fixed set of names,
 * sorts friends first, builds one cell per NPC and shows the friend count over the listed count.
 * Init runs the three steps in order, and OnClickClose hides the list, sets time back to 1 and
 * destroys the cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class ContactController : MonoBehaviour {

    [SerializeField]
    private GameObject container;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private ContactCellController contactCellPrefab;
    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    private ContactNpcCounterView contactNpcCounterView;
    [SerializeField]
    private TownMapController townMapController;
    /// <summary>
    /// NPC keys that never appear in the contact list; these are matched exactly against the pod's
    /// dictionary keys.
    /// </summary>
    private List<string> npcNameExceptionList = new List<string>() {
        "ghost",
        "fern",
        "carpenter",
        "ticketboy",
        "ruffian",
        "nurse",
        "postman",
        "meena",
        "papron",
        "saleswoman",
        "lola",
        "kit",
        "meatseller",
        "jom",
        "joe",
        "jejoy",
        "sean"
    };

    private void Start() {
        EventDelegate.Add(closeButton.onClick, OnClickClose);
    }

    public void Init() {
        var npcList = GetContactNpcs();
        AddChildNpcToGrid(npcList);
        SetNpcCounterView(npcList);
    }

    public void OnClickClose() {
        Time.timeScale = 1;
        container.SetActive(false);
        MonoSingleton<GameObjectUtil>.Instance.DestroyAllChildren(grid.gameObject);
    }

    private List<NpcBean> GetContactNpcs() {
        // The keys left after the exclusions select NPCs by Name, so an NPC appears only if its
        // Name equals one of its dictionary keys.
        var npcNameSelectedToSpawn = Main.NpcManager.NpcPod.NpcBeanDict.Keys.Except(npcNameExceptionList).ToList();

        Predicate<NpcBean> selectedNpcs = (NpcBean npcBean) => {
            return npcNameSelectedToSpawn.Any(npcBean.Name.Equals);
        };

        // Getting the list also shows the container, before any cell is built.
        container.SetActive(true);

        // The second sort becomes the main key, but because LINQ ordering is stable the FriendDate
        // order is kept within each group: friends come first, and each group runs in ascending
        // FriendDate.
        var npcBeanList = Main.NpcManager.NpcPod.NpcBeanList.FindAll(selectedNpcs)
                              .OrderBy(npcBean => npcBean.FriendDate)
                              .OrderByDescending(npc => npc.IsFriend)
                              .ToList();
        return npcBeanList;
    }

    private void AddChildNpcToGrid(List<NpcBean> npcBeanList) {
        npcBeanList.ForEach(npc => {
            var npcCell = MonoSingleton<GameObjectUtil>.Instance.AddChild(grid.gameObject, contactCellPrefab);
            npcCell.Init(townMapController, npc);
        });

        grid.enabled = true;
    }

    private void SetNpcCounterView(List<NpcBean> npcBeanList) {
        // With 5 friends among 12 listed NPCs, the counter reads 5/12.
        var friendCount = npcBeanList.Count(npc => npc.IsFriend);
        var maxNpc = npcBeanList.Count;
        contactNpcCounterView.SetCount(friendCount, maxNpc);
    }
}
