// Stand-in for NGUI's UITweener: moves a factor from 0 to 1 (or back) over the engine's frames,
// applies it through the subclass and runs onFinished when a one-way play ends.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    /// <summary>The tween whose onFinished list is running.</summary>
    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    /// <summary>Kept only; the easing comes from method.</summary>
    public AnimationCurve animationCurve;
    /// <summary>Runs on unscaled time (keeps going while the game is paused).</summary>
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    /// <summary>Eases in and out more sharply.</summary>
    public bool steeperCurves;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool mStarted;
    private float mDelayLeft;
    private float mAmountPerDelta = 1000f;
    private float mFactor;

    public float amountPerDelta
    {
        get
        {
            float amount = duration > 0f ? 1f / duration : 1000f;
            return mAmountPerDelta < 0f ? -amount : amount;
        }
    }

    private void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            return;
        }
        mAmountPerDelta = amountPerDelta;
        mFactor += mAmountPerDelta * delta;
        if (style == Style.Loop)
        {
            mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 2f - mFactor;
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mAmountPerDelta = -mAmountPerDelta;
            }
        }
        if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            UITweener previous = current;
            current = this;
            try
            {
                EventDelegate.Execute(onFinished);
            }
            finally
            {
                current = previous;
            }
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    public void AddOnFinished(EventDelegate del)
    {
        EventDelegate.Add(onFinished, del);
    }

    public void PlayForward()
    {
        Play(true);
    }

    /// <summary>Plays from where it is towards the end (forward) or the start (a finished tween stays finished); the delay applies again.</summary>
    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward)
        {
            mAmountPerDelta = -mAmountPerDelta;
        }
        mStarted = false;
        enabled = true;
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn:
                val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
                if (steeperCurves) val *= val;
                break;
            case Method.EaseOut:
                val = Mathf.Sin(0.5f * Mathf.PI * val);
                if (steeperCurves) val = 1f - (1f - val) * (1f - val);
                break;
            case Method.EaseInOut:
                val = val - Mathf.Sin(2f * Mathf.PI * val) / (2f * Mathf.PI);
                if (steeperCurves) val = val - Mathf.Sin(2f * Mathf.PI * val) / (2f * Mathf.PI);
                break;
        }
        OnUpdate(val, isFinished);
    }

    /// <summary>Applies the eased factor (0 = from, 1 = to).</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>
    /// The tween of type T on the object (added if missing), set to play once forward from its
    /// start over duration seconds; with no duration it jumps to its end at once. The game's callers
    /// add the finish actions of each play after Begin, so those of an earlier play are dropped.
    /// </summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.onFinished.Clear();
        comp.mStarted = false;
        comp.duration = duration;
        comp.delay = 0f;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    /// <summary>Ends a tween begun with no duration: its end value at once, no onFinished.</summary>
    protected void FinishAtOnce()
    {
        if (duration <= 0f)
        {
            Sample(1f, true);
            enabled = false;
        }
    }
}
