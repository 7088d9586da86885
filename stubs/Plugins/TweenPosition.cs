// Stand-in for the NGUI widget kit: TweenPosition, tweens an object's local position.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    /// <summary>Moves <paramref name="go"/> from where it is to <paramref name="pos"/> over <paramref name="duration"/>.</summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        return comp;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = Lerp(from, to, factor);
    }
}
