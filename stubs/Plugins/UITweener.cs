// Stand-in for the NGUI widget kit: UITweener, the base of the tweens that move a value over frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    /// <summary>Tweens of one group play together through UIPlayTween.</summary>
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    /// <summary>The object sent <see cref="callWhenFinished"/> when a Once tween ends.</summary>
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool mStarted;
    float mStartTime;
    float mFactor;
    float mAmountPerDelta = 1000f;
    float mDuration;

    /// <summary>How far the factor moves a second, negative when playing backwards.</summary>
    float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Math.Abs(duration > 0f ? 1f / duration : 1000f) * Math.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    /// <summary>Finds or adds a <typeparamref name="T"/> on <paramref name="go"/>, keeping its settings, and starts
    /// it from the beginning.</summary>
    public static T Begin<T>(GameObject go) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Math.Abs(comp.amountPerDelta);
        comp.enabled = true;
        return comp;
    }

    /// <summary>Begin for the typed tweens: a single play over <paramref name="duration"/> with no finish
    /// message; the caller sets from and to. A zero duration ends on the next frame.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = Begin<T>(go);
        comp.duration = duration;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        return comp;
    }

    public void Play()
    {
        Play(true);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void Play(bool forward)
    {
        mAmountPerDelta = Math.Abs(amountPerDelta);
        if (!forward)
        {
            mAmountPerDelta = -mAmountPerDelta;
        }
        enabled = true;
    }

    /// <summary>Puts the value back at the start of the current direction; a running tween keeps running.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void SetOnFinished(EventDelegate del)
    {
        EventDelegate.Set(onFinished, del);
    }

    public void RemoveOnFinished(EventDelegate del)
    {
        if (onFinished != null)
        {
            onFinished.Remove(del);
        }
    }

    protected virtual void Update()
    {
        float delta = Time.deltaTime;
        float time = Time.time;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime)
        {
            return;
        }
        mFactor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f)
            {
                mFactor -= (float)Math.Floor(mFactor);
            }
            else if (mFactor < 0f)
            {
                mFactor -= (float)Math.Floor(mFactor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - (float)Math.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= (float)Math.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }
        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor < 0f ? 0f : 1f;
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    protected virtual void OnDisable()
    {
        mStarted = false;
    }

    void Sample(float factor, bool isFinished)
    {
        OnUpdate(factor < 0f ? 0f : (factor > 1f ? 1f : factor), isFinished);
    }

    /// <summary>Sets the tweened value to <paramref name="factor"/> of the way from "from" to "to".</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);

    protected static float Lerp(float a, float b, float f)
    {
        return a + (b - a) * f;
    }

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float f)
    {
        return new Vector3(Lerp(a.x, b.x, f), Lerp(a.y, b.y, f), Lerp(a.z, b.z, f));
    }
}
