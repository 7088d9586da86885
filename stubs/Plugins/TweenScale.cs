// Stand-in for the NGUI widget kit: TweenScale, tweens an object's local scale.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    /// <summary>Scales <paramref name="go"/> from its scale now to <paramref name="scale"/> over <paramref name="duration"/>.</summary>
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        return comp;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = Lerp(from, to, factor);
    }
}
