// Stand-in for NGUI: UITweener and the tweens the game uses (TweenPosition, TweenAlpha, TweenScale, TweenRotation).
// A tween is a MonoBehaviour: while enabled, the engine's Update moves its factor from 0 to 1 (or back) over
// `duration` seconds after `delay`, and the tween sets what it drives (local position, alpha, local scale, rotation).
// At the end (style Once) it switches itself off and runs onFinished and eventReceiver.SendMessage(callWhenFinished).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool mStarted;
    float mWaited;
    float mFactor;
    float mAmountPerDelta = 1f;

    public float amountPerDelta
    {
        get
        {
            float a = duration > 0f ? 1f / duration : 1000f;
            return mAmountPerDelta < 0f ? -a : a;
        }
    }

    protected virtual void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mWaited = 0f;
            delta = 0f;
        }
        if (mWaited < delay)
        {
            mWaited += delta;
            if (mWaited < delay) return;
            delta = mWaited - delay;
        }

        mFactor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -1f; }
            else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = 1f; }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor, true);
            enabled = false;
            Finish();
        }
        else OnUpdate(mFactor, false);
    }

    void Finish()
    {
        UITweener before = current;
        current = this;
        EventDelegate.Execute(onFinished);
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
        current = before;
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        if (onFinished == null) onFinished = new List<EventDelegate>();
        EventDelegate.Add(onFinished, del);
    }

    public void PlayForward() { Play(true); }

    // plays from where the tween is now, towards `to` (forward) or `from`
    public void Play(bool forward)
    {
        mAmountPerDelta = forward ? 1f : -1f;
        enabled = true;
    }

    // back to the start of the current direction (from when playing forward, to when reversed), shown at once
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mAmountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // the tween T on go (added if missing), restarted to run forward once over `duration`
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = 1f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.delay = 0f;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

    // the Euler angles are interpolated, so a turn of more than 360 degrees spins that far
    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(from * (1f - factor) + to * factor);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    float mAlpha = 1f;

    // the alpha of the widget or panel on the same object (kept here if there is none)
    public float value
    {
        get
        {
            UIRect rect = GetComponent<UIRect>();
            return rect != null ? rect.alpha : mAlpha;
        }
        set
        {
            mAlpha = value;
            UIRect rect = GetComponent<UIRect>();
            if (rect != null) rect.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
