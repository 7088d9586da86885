using System;
using UnityEngine;

/// <summary>
/// Zooms the city camera: the player pinches while CanScale is set, and a guide step can run the
/// camera's size from one value to another over a time.
/// </summary>
public class ScaleCameraView : MonoBehaviour
{
    public Camera CityCamera;
    public bool CanScale = true;

    private float tweenFrom;
    private float tweenTo;
    private float tweenDuration;
    private float tweenTime = -1f;
    private Action tweenDone;

    /// <summary>
    /// Runs the camera's orthographic size from fromSize to toSize over duration seconds, then
    /// calls done.
    /// </summary>
    public void TweenCameraViewScale(float duration, float fromSize, float toSize, Action done)
    {
        tweenFrom = fromSize;
        tweenTo = toSize;
        tweenDuration = duration;
        tweenDone = done;
        tweenTime = 0f;
        CityCamera.orthographicSize = fromSize;
    }

    private void Update()
    {
        if (tweenTime < 0f)
        {
            return;
        }
        tweenTime += Time.deltaTime;
        float factor = tweenDuration <= 0f ? 1f : Mathf.Clamp01(tweenTime / tweenDuration);
        CityCamera.orthographicSize = tweenFrom + (tweenTo - tweenFrom) * factor;
        if (factor >= 1f)
        {
            tweenTime = -1f;
            Action done = tweenDone;
            tweenDone = null;
            if (done != null)
            {
                done();
            }
        }
    }
}
