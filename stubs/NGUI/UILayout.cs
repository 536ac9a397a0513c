// Stand-in for what NGUI's UIGrid and UITable share: the children they lay out, laid out at Start and
// on the frame after the layout is enabled again (then it disables itself).
using System.Collections.Generic;
using UnityEngine;

public abstract class UILayout : UIWidgetContainer
{
    public bool hideInactive = true;

    protected virtual void Start()
    {
        Reposition();
        enabled = false;
    }

    protected virtual void Update()
    {
        Reposition();
        enabled = false;
    }

    /// <summary>The children that take a place, in child order.</summary>
    public List<Transform> GetChildList()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf)
            {
                children.Add(child);
            }
        }
        return children;
    }

    public abstract void Reposition();
}
