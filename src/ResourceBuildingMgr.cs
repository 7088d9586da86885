using net_pb;
using UnityEngine;

/// <summary>
/// The window of a resource building: what the player's buildings of its kind make an hour (the
/// sum of the production, Info_1, of their levels in the building's upgrade table). Like the
/// other building windows it adds the building title (upgrade, demolish) and the upgrade page
/// under UpgradePanel. The production is shown again when the city's buildings change.
/// </summary>
public class ResourceBuildingMgr : BuildingWindow
{
    public UILabel ProduceLab;

    public void Init(S2CBuildingInfo building)
    {
        ShowBuilding(building);
        AddTitleAndUpgradePage(building);
    }

    protected override void Show()
    {
        base.Show();
        ExlData upgrade = ExlDataMgr.GetDataByName(ExlDataMgr.Building.GetField(Building.type, ExlField_Building.Upgrade).ToString());
        long produce = 0;
        foreach (S2CBuildingInfo same in Game.CityMgr.MainCityInfo.building_info)
        {
            ExlRow level = same.type == Building.type ? upgrade.GetRowById(same.level) : null;
            if (level != null)
            {
                produce += (int)level.GetRowField(ExlField_BuildingUpgradeCommon.Info_1);
            }
        }
        ProduceLab.text = GameCoinUtil.ToQianFenHaoString(produce) + "/h";
    }
}
