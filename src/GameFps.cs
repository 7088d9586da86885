using UnityEngine;

/// <summary>
/// Frame-rate and start-step log; only present where a scene holds one.
/// </summary>
public class GameFps : MonoBehaviour
{
    private static GameFps instance;

    private void Awake()
    {
        instance = this;
    }

    public static GameFps GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Logs that the start reached a numbered step.
    /// </summary>
    public void logPost(int step)
    {
        GameDebug.Log("start step " + step + " at " + Time.realtimeSinceStartup, "GameFps=");
    }
}
