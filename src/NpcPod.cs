/*
 * Holds all NPC beans ordered by ID, with a lookup by Name; Map links each bean to items from the
 * item manager's pod.
 */
using System.Collections.Generic;
using System.Linq;

public class NpcPod : IMapper
{
    public List<NpcBean> NpcBeanList { get; private set; }
    public Dictionary<string, NpcBean> NpcBeanDict { get; private set; }

    public NpcPod(List<NpcBean> npcBeanList)
    {
        NpcBeanList = npcBeanList.OrderBy(npcBean => npcBean.ID).ToList();
        // ToDictionary throws if two NPCs share a Name.
        NpcBeanDict = NpcBeanList.ToDictionary(npcBean => npcBean.Name);
    }

    public void Map()
    {
        var itemPod = Main.ItemManager.ItemPod;
        NpcBeanList.ForEach(npcBean => { npcBean.SetDependItems(itemPod); });
    }
}
