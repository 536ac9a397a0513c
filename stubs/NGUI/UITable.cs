// Stand-in for NGUI's UITable: lays its children out in rows and columns sized by their widgets,
// in child order, at Start and on the frame after it is enabled again (then it disables itself).
using System.Collections.Generic;
using UnityEngine;

public class UITable : UILayout
{
    public delegate void OnReposition();

    /// <summary>Children per row; 0 is one column.</summary>
    public int columns;
    public Vector2 padding = Vector2.zero;
    public OnReposition onReposition;

    /// <summary>
    /// Stacks rows downwards: each child takes its UIWidget's size (0 without one) plus padding on
    /// both sides; a row is as tall as its tallest child.
    /// </summary>
    public override void Reposition()
    {
        List<Transform> children = GetChildList();
        float x = 0f;
        float y = 0f;
        float rowHeight = 0f;
        for (int i = 0; i < children.Count; i++)
        {
            if (columns > 0 && i > 0 && i % columns == 0)
            {
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
            UIWidget widget = children[i].GetComponent<UIWidget>();
            float w = (widget != null ? widget.width : 0) + padding.x * 2f;
            float h = (widget != null ? widget.height : 0) + padding.y * 2f;
            Vector3 pos = children[i].localPosition;
            children[i].localPosition = new Vector3(x + padding.x, y - padding.y, pos.z);
            x += w;
            if (columns == 0)
            {
                x = 0f;
                y -= h;
            }
            else
            {
                rowHeight = Mathf.Max(rowHeight, h);
            }
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }
}
