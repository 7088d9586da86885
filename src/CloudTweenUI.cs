using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clouds that cover the screen while the view changes between the city and the world map:
/// they close over duration seconds, onCovered runs (the view prefab wires the scene change to
/// it), and they open again.
/// </summary>
public class CloudTweenUI : MonoBehaviour
{
    public static CloudTweenUI Instance;

    /// <summary>
    /// The cloud layer, faded in and out.
    /// </summary>
    public GameObject Clouds;
    public float duration = 0.5f;
    public List<EventDelegate> onCovered = new List<EventDelegate>();

    private void Awake()
    {
        Instance = this;
        Clouds.SetActive(false);
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Starts the cover; nothing happens without clouds in the scene or while they still move.
    /// </summary>
    public static void CloudTweenBegin()
    {
        if (Instance == null || Instance.Clouds.activeSelf)
        {
            return;
        }
        Instance.Close();
    }

    private void Close()
    {
        Clouds.SetActive(true);
        TweenAlpha tween = TweenAlpha.Begin(Clouds, duration, 1f);
        tween.from = 0f;
        EventDelegate.Add(tween.onFinished, Covered, true);
    }

    private void Covered()
    {
        EventDelegate.Execute(onCovered);
        TweenAlpha tween = TweenAlpha.Begin(Clouds, duration, 0f);
        tween.from = 1f;
        EventDelegate.Add(tween.onFinished, Opened, true);
    }

    private void Opened()
    {
        Clouds.SetActive(false);
    }
}
