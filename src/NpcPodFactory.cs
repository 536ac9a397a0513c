/*
 * Builds an NpcPod by converting each Dialogue System Actor to an NpcBean with
 * NpcBeanFactory.Create.
 */
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;

public class NpcPodFactory
{
    public static NpcPod Create(List<Actor> npcList)
    {
        var npcBeanList = npcList.Select(NpcBeanFactory.Create).ToList();
        return new NpcPod(npcBeanList);
    }
}
