// Stand-in for NGUI's UIToggle: an on/off value flipped by the OnClick message; turning one on
// turns off the others of its group; onChange runs on each change and once when it starts.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    /// <summary>Enabled toggles, for group lookups.</summary>
    public static readonly List<UIToggle> list = new List<UIToggle>();

    /// <summary>The toggle whose onChange list is running.</summary>
    public static UIToggle current;

    /// <summary>Toggles with the same non-zero group are exclusive: one of them is on.</summary>
    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mIsActive;
    private bool mStarted;
    private bool mValueSet;

    /// <summary>
    /// Before Start the value is only kept (Start reports it); after, a change runs onChange.
    /// Turning a grouped toggle off directly is ignored: turn another of the group on instead.
    /// </summary>
    public bool value
    {
        get { return mStarted || mValueSet ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
            {
                mValueSet = true;
                mIsActive = value;
            }
            else if (value || group == 0)
            {
                Set(value);
            }
        }
    }

    private void OnEnable()
    {
        list.Add(this);
    }

    private void OnDisable()
    {
        list.Remove(this);
    }

    private void Start()
    {
        if (mStarted)
        {
            return;
        }
        bool state = value;
        mStarted = true;
        mIsActive = !state;
        Set(state);
    }

    private void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    private void Set(bool state)
    {
        if (mIsActive == state)
        {
            return;
        }
        if (state && group != 0)
        {
            foreach (UIToggle other in list.ToArray())
            {
                if (other != this && other.group == group)
                {
                    if (other.mStarted)
                    {
                        other.Set(false);
                    }
                    else
                    {
                        other.mValueSet = true;
                        other.mIsActive = false;
                    }
                }
            }
        }
        mIsActive = state;
        UIToggle previous = current;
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
