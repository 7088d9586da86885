using UnityEngine;

/// <summary>
/// Tagged debug log.
/// </summary>
public class GameDebug
{
    public static void Log(string message, string tag)
    {
        Debug.Log(tag + message);
    }
}
