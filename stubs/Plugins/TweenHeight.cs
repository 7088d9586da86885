// Stand-in for the NGUI widget kit: TweenHeight, tweens the height of a widget.
using UnityEngine;

public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;

    /// <summary>Starts a height tween of <paramref name="widget"/> over <paramref name="duration"/>, from and to
    /// its height now; the caller sets from and to.</summary>
    public static TweenHeight Begin(UIWidget widget, float duration)
    {
        TweenHeight comp = Begin<TweenHeight>(widget.gameObject, duration);
        comp.from = widget.height;
        comp.to = widget.height;
        return comp;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null)
        {
            w.height = (int)System.Math.Round(Lerp(from, to, factor));
        }
    }
}
