using UnityEngine;

/// <summary>
/// Plays a UI effect once: the sprite on this object shows the frames namePrefix + 0 ..
/// frameCount - 1 at framesPerSecond, then stays on the last one (or starts over when loop is
/// set).
/// </summary>
public class UIAnimationCtrl : MonoBehaviour
{
    public string namePrefix = string.Empty;
    public int frameCount;
    public int framesPerSecond = 20;
    public bool loop;

    public bool isPlaying;

    private int frame;
    private float delta;

    public void Play()
    {
        frame = 0;
        delta = 0f;
        isPlaying = frameCount > 0;
        if (isPlaying)
        {
            GetComponent<UISprite>().spriteName = namePrefix + frame;
        }
    }

    /// <summary>
    /// Draws every widget of the effect at this depth, so it shows over the window it plays on.
    /// </summary>
    public void SetDepth(int depth)
    {
        foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
        {
            widget.depth = depth;
        }
    }

    void Update()
    {
        if (!isPlaying || framesPerSecond <= 0)
        {
            return;
        }
        delta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (isPlaying && delta >= rate)
        {
            delta -= rate;
            if (frame + 1 >= frameCount)
            {
                if (!loop)
                {
                    isPlaying = false;
                    break;
                }
                frame = -1;
            }
            frame++;
            GetComponent<UISprite>().spriteName = namePrefix + frame;
        }
    }
}
