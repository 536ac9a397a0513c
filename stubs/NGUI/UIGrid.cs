// Stand-in for NGUI's UIGrid: lays its children out in cells, in child order, at Start and on the
// frame after it is enabled again (then it disables itself).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UILayout
{
    public delegate void OnReposition();

    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    /// <summary>Cells per row (Horizontal) or column (Vertical); 0 is one line.</summary>
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public OnReposition onReposition;

    /// <summary>Puts each child at (column * cellWidth, -row * cellHeight).</summary>
    public override void Reposition()
    {
        List<Transform> children = GetChildList();
        for (int i = 0; i < children.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int index = maxPerLine > 0 ? i % maxPerLine : i;
            int column = arrangement == Arrangement.Horizontal ? index : line;
            int row = arrangement == Arrangement.Horizontal ? line : index;
            Vector3 pos = children[i].localPosition;
            children[i].localPosition = new Vector3(column * cellWidth, -row * cellHeight, pos.z);
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }
}
