// Stand-in for the NGUI widget kit: UIPlayTween, plays a group of tweens on a target, on a click or on call.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    /// <summary>The object whose tweens play; this object when not set.</summary>
    public GameObject tweenTarget;
    public int tweenGroup;
    /// <summary>Also play the tweens of the target's children.</summary>
    public bool includeChildren;

    /// <summary>Plays every tween of the group on the target, forwards or backwards.</summary>
    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        foreach (UITweener tw in go.GetComponentsInChildren<UITweener>(true))
        {
            if (tw.tweenGroup == tweenGroup && (includeChildren || tw.gameObject == go))
            {
                tw.Play(forward);
            }
        }
    }

    void OnClick()
    {
        if (enabled)
        {
            Play(true);
        }
    }
}
