using UnityEngine;

/// <summary>
/// A "+n" that rises over a value that just grew and fades out; the object switches itself off
/// when it is done, so the caller can reuse it.
/// </summary>
public class AirAddNums : MonoBehaviour
{
    public UILabel NumLab;
    /// <summary>
    /// How far it rises and how long it shows.
    /// </summary>
    public float Rise = 40f;
    public float Duration = 1f;

    private Vector3 startPos;
    private bool started;

    public void InitAirAddNums(int num)
    {
        if (!started)
        {
            startPos = transform.localPosition;
            started = true;
        }
        NumLab.text = "+" + num;
        transform.localPosition = startPos;
        gameObject.SetActive(true);
        TweenPosition.Begin(gameObject, Duration, startPos + new Vector3(0f, Rise, 0f));
        TweenAlpha fade = TweenAlpha.Begin(gameObject, Duration, 0f);
        fade.from = 1f;
        EventDelegate.Add(fade.onFinished, Done, true);
    }

    private void Done()
    {
        gameObject.SetActive(false);
    }
}
