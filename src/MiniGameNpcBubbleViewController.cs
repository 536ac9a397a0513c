/*
 * Controls an NPC's speech bubble: Draw rebuilds a grid of item views from a list of beans, and
 * the other methods show the correct or wrong mark, fade, hide or destroy the bubble.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class MiniGameNpcBubbleViewController : MonoBehaviour
{
    [SerializeField]
    MiniGameNpcBubbleItemViewBase prefab;
    [SerializeField]
    UI2DSprite correctMark;
    [SerializeField]
    UI2DSprite wrongMark;
    [SerializeField]
    UIGrid grid;

    public void Draw(List<MiniGameNpcBubbleViewBean> miniGameNpcBubbleViewBeanList)
    {
        // Old children are destroyed first, so repeated Draw calls replace the items rather than
        // pile them up; an empty list leaves the grid empty.
        MonoSingleton<GameObjectUtil>.Instance.DestroyAllChildren(grid.gameObject);
        miniGameNpcBubbleViewBeanList.ForEach(bean =>
        {
            var miniGameNpcBubbleItemViewRequire = MonoSingleton<GameObjectUtil>.Instance.AddChild<MiniGameNpcBubbleItemViewBase>(grid.gameObject, prefab);
            miniGameNpcBubbleItemViewRequire.Draw(bean);
        });
        grid.enabled = true;
    }

    /// <summary>
    /// The marks are only ever switched on here; nothing in this class switches them off again.
    /// </summary>
    public void SetCorrectBubble()
    {
        correctMark.gameObject.SetActive(true);
    }

    public void SetWrongBubble()
    {
        wrongMark.gameObject.SetActive(true);
    }

    public void Close()
    {
        Destroy(gameObject);
    }

    public void Hide()
    {
        // Hide sets the alpha of a UI2DSprite on this same object to zero but leaves the object
        // active, unlike SetActiveBubble(false).
        GetComponent<UI2DSprite>().alpha = 0;
    }
    public void SetActiveBubble(bool active)
    {
        gameObject.SetActive(active);
    }
}
