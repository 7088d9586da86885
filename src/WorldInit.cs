using UnityEngine;

/// <summary>
/// The city scene's two worlds: the 2D city and the world map, each under its root, and the
/// world map's layers (obj_f1, obj_f2) that follow the camera. While the scene stands, the map
/// draws the player's marches as they change.
/// </summary>
public class WorldInit : MonoBehaviour
{
    public static WorldInit Instance;

    public GameObject My2DCitySceneMainObj;
    public GameObject MyWorldSceneMainObj;
    public GameObject obj_f1;
    public GameObject obj_f2;
    /// <summary>
    /// The camera that looks at the world map; World moves and zooms it.
    /// </summary>
    public Camera WorldCamera;
    public WorldUpdatePosByTarget WorldUpdatePosByTarget;
    public WorldUpdateWaterControl WorldUpdateWaterControl;

    private void Awake()
    {
        Instance = this;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += World.Instance.ShowMarch;
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= World.Instance.ShowMarch;
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
