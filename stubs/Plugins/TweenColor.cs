// Stand-in for the NGUI widget kit: TweenColor, tweens the colour of a widget.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = new Color(1f, 1f, 1f, 1f);
    public Color to = new Color(1f, 1f, 1f, 1f);

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w == null)
        {
            w = GetComponentInChildren<UIWidget>();
        }
        if (w != null)
        {
            w.color = new Color(Lerp(from.r, to.r, factor), Lerp(from.g, to.g, factor),
                Lerp(from.b, to.b, factor), Lerp(from.a, to.a, factor));
        }
    }
}
