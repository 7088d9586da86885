using UnityEngine;

/// <summary>
/// The light hint of the beginner guide: a finger that points at the button a quest needs (the
/// WeakGuide table row's target), bobbing up and down.
/// </summary>
public class WeakGuide : MonoBehaviour
{
    public GameObject Finger;
    public float Bob = 10f;
    public float Period = 0.6f;

    public ExlRow GuideRow;

    public void InitWeakGuide(ExlRow guideRow)
    {
        GuideRow = guideRow;
        Finger.transform.localPosition = Vector3.zero;
        TweenPosition tween = TweenPosition.Begin(Finger, Period, new Vector3(0f, Bob, 0f));
        tween.from = Vector3.zero;
        tween.style = UITweener.Style.PingPong;
    }
}
