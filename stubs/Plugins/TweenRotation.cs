// Stand-in for the NGUI widget kit: TweenRotation, tweens an object's local rotation (Euler angles).
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    /// <summary>Turns <paramref name="go"/> from its rotation now to <paramref name="rot"/> over <paramref name="duration"/>.</summary>
    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = go.transform.localEulerAngles;
        comp.to = rot.eulerAngles;
        return comp;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localEulerAngles = Lerp(from, to, factor);
    }
}
