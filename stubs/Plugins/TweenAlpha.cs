// Stand-in for the NGUI widget kit: TweenAlpha, tweens the alpha of a widget or panel.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;

    /// <summary>The widget or panel on this object, else the first one below it.</summary>
    UIRect cachedRect
    {
        get
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
                if (mRect == null)
                {
                    mRect = GetComponentInChildren<UIRect>();
                }
            }
            return mRect;
        }
    }

    /// <summary>Fades <paramref name="go"/> from its alpha now to <paramref name="alpha"/> over <paramref name="duration"/>.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        UIRect rect = comp.cachedRect;
        comp.from = rect != null ? rect.alpha : 1f;
        comp.to = alpha;
        return comp;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIRect rect = cachedRect;
        if (rect != null)
        {
            rect.alpha = Lerp(from, to, factor);
        }
    }
}
