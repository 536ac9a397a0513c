// Stand-in for NGUI's UIWidget: keeps colour, alpha, depth and size; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
    public delegate void OnDimensionsChanged();

    /// <summary>Raised when the widget's size or (for labels) its text changes.</summary>
    public OnDimensionsChanged onChange;

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = Mathf.Clamp01(value); }
    }

    public int width
    {
        get { return mWidth; }
        set { SetSize(value, mHeight); }
    }

    public int height
    {
        get { return mHeight; }
        set { SetSize(mWidth, value); }
    }

    /// <summary>The size in the widget's own space.</summary>
    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    /// <summary>The panel the widget belongs to (the nearest one up the hierarchy).</summary>
    public UIPanel panel
    {
        get { return GetComponentInParent<UIPanel>(); }
    }

    /// <summary>The order in which touches reach widgets: the panel's depth first, then the widget's.</summary>
    public int raycastDepth
    {
        get
        {
            UIPanel p = panel;
            return p != null ? p.depth * 1000 + mDepth : mDepth;
        }
    }

    public virtual void MakePixelPerfect()
    {
    }

    protected void SetSize(int w, int h)
    {
        if (w == mWidth && h == mHeight)
        {
            return;
        }
        mWidth = w;
        mHeight = h;
        RaiseChange();
    }

    protected void RaiseChange()
    {
        if (onChange != null)
        {
            onChange();
        }
    }
}
