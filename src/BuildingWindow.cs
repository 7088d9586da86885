using net_pb;
using UnityEngine;

/// <summary>
/// What the windows of the city's buildings share: the building shown, with its name and level,
/// and the page under UpgradePanel where the upgrade page goes.
/// </summary>
public class BuildingWindow : MonoBehaviour
{
    public UILabel NameLab;
    public UILabel LevelLab;
    public GameObject UpgradePanel;

    public S2CBuildingInfo Building;

    private void Awake()
    {
        Game.Instance.MainCityDataEvt += Refresh;
    }

    private void OnDestroy()
    {
        Game.Instance.MainCityDataEvt -= Refresh;
    }

    /// <summary>The city's buildings changed: the building is shown again unless it was pulled down.</summary>
    private void Refresh()
    {
        if (!Building.is_empty)
        {
            Show();
        }
    }

    protected void ShowBuilding(S2CBuildingInfo building)
    {
        Building = building;
        Show();
    }

    /// <summary>
    /// The building's name and level; shown again whenever the city's buildings change (its upgrade ended).
    /// </summary>
    protected virtual void Show()
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(Building.type);
        NameLab.text = row == null ? string.Empty : ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Building.BuildingName).ToString());
        LevelLab.text = ExlDataMgr.GetText(2000173) + Building.level;
    }

    /// <summary>
    /// Adds the building title (name and level; upgrade, demolish and close) under the window's
    /// root and the building's upgrade page under UpgradePanel.
    /// </summary>
    protected void AddTitleAndUpgradePage(S2CBuildingInfo building)
    {
        AddTitle(gameObject, building);
        GameObject upgrade = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList") as GameObject;
        NGUITools.AddChild(UpgradePanel, upgrade).GetComponent<BuildingUpItemList>().Init(building, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// Adds the building title (CommonUITitle: name and level; upgrade, demolish and close) under
    /// the window.
    /// </summary>
    public static void AddTitle(GameObject window, S2CBuildingInfo building)
    {
        GameObject title = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle") as GameObject;
        NGUITools.AddChild(window, title).GetComponent<CommonUITitle>().Init(building);
    }
}
