// Stand-in for NGUI's UIProgressBar: a value from 0 to 1 whose change runs onChange; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public enum FillDirection
    {
        LeftToRight,
        RightToLeft,
        BottomToTop,
        TopToBottom,
    }

    /// <summary>The bar whose onChange list is running.</summary>
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private float mValue = 1f;
    [SerializeField] private FillDirection mFill = FillDirection.LeftToRight;
    private UIWidget mForeground;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue)
            {
                return;
            }
            // Only the number is kept here; NGUI's UIProgressBar also refills its foreground
            // widget to show the new value.
            mValue = v;
            UIProgressBar previous = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = previous;
            }
        }
    }

    public FillDirection fillDirection
    {
        get { return mFill; }
        set { mFill = value; }
    }

    public UIWidget foregroundWidget
    {
        get { return mForeground; }
        set { mForeground = value; }
    }
}
