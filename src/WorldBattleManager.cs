using UnityEngine;

/// <summary>
/// The battle effects over the main screen: one panel for the city and one for the world map.
/// Each change of scene swaps which of the two shows.
/// </summary>
public class WorldBattleManager : MonoBehaviour
{
    public static WorldBattleManager Instance;

    public GameObject CityPanel;
    public GameObject WorldPanel;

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

    public void ShowCityWorldPanelActive()
    {
        bool toWorld = CityPanel.activeSelf;
        CityPanel.SetActive(!toWorld);
        WorldPanel.SetActive(toWorld);
    }
}
