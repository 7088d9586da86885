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

    /// <summary>
    /// What the marker stands for: the picked tile or item that the move goes by.
    /// </summary>
    public object Target;

    public void InitWorldteleport(object target)
    {
        Target = target;
        gameObject.SetActive(true);
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
