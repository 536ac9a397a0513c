// Stand-in for NGUI's UIButtonColor: a button state (normal, hover, pressed, disabled) shown as the
// colour of the target widget; the colour changes at once, no tween.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public Color hover = new Color(0.88f, 0.88f, 0.88f, 1f);
    public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    protected Color mStartingColor;
    protected Color mDefaultColor;
    protected bool mInitDone;
    protected State mState = State.Normal;
    private GameObject mTweenTarget;

    /// <summary>The object whose widget is coloured (this object unless set).</summary>
    public GameObject tweenTarget
    {
        get { return mTweenTarget != null ? mTweenTarget : gameObject; }
        set { mTweenTarget = value; }
    }

    protected virtual void Awake()
    {
        if (!mInitDone)
        {
            OnInit();
        }
    }

    /// <summary>Takes the target widget's colour as the normal colour.</summary>
    protected virtual void OnInit()
    {
        mInitDone = true;
        UIWidget widget = tweenTarget.GetComponent<UIWidget>();
        mDefaultColor = widget != null ? widget.color : Color.white;
        mStartingColor = mDefaultColor;
    }

    public virtual void SetState(State state, bool immediate)
    {
        if (!mInitDone)
        {
            OnInit();
        }
        if (mState == state)
        {
            return;
        }
        mState = state;
        UIWidget widget = tweenTarget.GetComponent<UIWidget>();
        if (widget == null)
        {
            return;
        }
        switch (state)
        {
            case State.Hover: widget.color = hover; break;
            case State.Pressed: widget.color = pressed; break;
            case State.Disabled: widget.color = disabledColor; break;
            default: widget.color = mDefaultColor; break;
        }
    }
}
