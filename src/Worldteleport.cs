using UnityEngine;

/// <summary>
/// The marker of a city move on the world map while the player picks where to move: only one at
/// a time; a tap elsewhere on the main screen takes it away.
/// </summary>
public class Worldteleport : MonoBehaviour
{
    public static Worldteleport Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
