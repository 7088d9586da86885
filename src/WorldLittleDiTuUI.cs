using UnityEngine;

/// <summary>
/// The small map of the kingdom over the world map. It sits lower while the main screen's bars
/// are shown and higher when the player hides them for the full view.
/// </summary>
public class WorldLittleDiTuUI : MonoBehaviour
{
    public static WorldLittleDiTuUI Instance;

    /// <summary>
    /// How far it moves up in the full view.
    /// </summary>
    public float WorldViewRise = 120f;

    private Vector3 normalPos;

    private void Awake()
    {
        Instance = this;
        normalPos = transform.localPosition;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Closes the small map.
    /// </summary>
    public void Destroy()
    {
        Destroy(gameObject);
    }

    public void UpdatePosByWorldView(bool worldView)
    {
        transform.localPosition = worldView ? normalPos + new Vector3(0f, WorldViewRise, 0f) : normalPos;
    }
}
