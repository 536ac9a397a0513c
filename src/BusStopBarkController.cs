/*
 * Shows a clickable speech bubble that follows a target, but only when the player owns the bus
 * ticket item. The bubble is created once under the bark panel and reused. Each call retargets it
 * and replaces its click handler with the given callback. Clear hides it, and Clear is also hooked
 * to run before the scene unloads.
 */
using UnityEngine;

public class BusStopBarkController : MonoBehaviour
{
    public MirynNguiFollowTarget barkTemplate;

    MirynNguiFollowTarget barkBubble;

    public void ShowBark(GameObject target, System.Action callback)
    {
        if ( ! Main.ItemManager.ItemPod.ItemBeanDict["tool_item_busticket"].IsHave  )
        {
            return;
        }

        if (barkBubble == null)
        {
            barkBubble = MonoSingleton<GameObjectUtil>.Instance.AddChild<MirynNguiFollowTarget>(Main.UIManager.generalRoot.barkPanel, barkTemplate);
        }

        barkBubble.target = target.transform;

        UIEventListener.Get(barkBubble.gameObject).onClick = (go) =>
        {                          
            if (callback != null)
                callback();
        };

        barkBubble.gameObject.SetActive(true);
        barkBubble.enabled = true;

        Main.NavigationManager.OnBeforeSceneUnload += () =>
        {
            Clear();
        };
    }

    public void Clear()
    {
        if (barkBubble != null)
        {
            barkBubble.enabled = false;
            barkBubble.gameObject.SetActive(false);
        }
    }
}
