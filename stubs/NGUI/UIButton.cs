// Stand-in for NGUI's UIButton: runs its onClick list when its object gets the OnClick message,
// unless the button is disabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    /// <summary>The button whose onClick list is running.</summary>
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    private bool mDisabled;
    private Sprite mNormalSprite2D;

    /// <summary>
    /// Enabled component and, when the object has a collider, an enabled collider (as NGUI, whose
    /// touches need one); without a collider, the last value set.
    /// </summary>
    public virtual bool isEnabled
    {
        get
        {
            if (!enabled)
            {
                return false;
            }
            Collider col = GetComponent<Collider>();
            return col != null ? col.enabled : !mDisabled;
        }
        set
        {
            mDisabled = !value;
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
            }
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    /// <summary>The sprite shown in the normal state, put on the target's UI2DSprite.</summary>
    public Sprite normalSprite2D
    {
        get { return mNormalSprite2D; }
        set
        {
            mNormalSprite2D = value;
            UI2DSprite sprite = tweenTarget.GetComponent<UI2DSprite>();
            if (sprite != null && mState == State.Normal)
            {
                sprite.sprite2D = value;
            }
        }
    }

    protected virtual void OnEnable()
    {
        if (!isEnabled)
        {
            SetState(State.Disabled, true);
        }
    }

    protected virtual void OnClick()
    {
        if (!isEnabled)
        {
            return;
        }
        UIButton previous = current;
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = previous;
        }
    }
}
