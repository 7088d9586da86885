using net_pb;
using UnityEngine;

/// <summary>
/// The window of a resource building: what the player's buildings of its kind make an hour and
/// can hold (the production and capacity boosts of the resource). Like the other building
/// windows it adds the building title (upgrade, demolish) and the upgrade page under UpgradePanel.
/// </summary>
public class ResourceBuildingMgr : BuildingWindow
{
    public UILabel ProduceLab;
    public UILabel CapacityLab;
    public GameObject UpgradePanel;

    public void Init(S2CBuildingInfo building)
    {
        ShowBuilding(building);
        GameObject title = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle") as GameObject;
        NGUITools.AddChild(gameObject, title).GetComponent<CommonUITitle>().Init(building);
        GameObject upgrade = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList") as GameObject;
        NGUITools.AddChild(UpgradePanel, upgrade).GetComponent<BuildingUpItemList>().Init(building, BuildingCreateOrUpgradeState.EUpgrade);
        int produceBoost = 0;
        switch ((BuildingType)building.type)
        {
            case BuildingType.NuclearReactor:
                produceBoost = 32;
                break;
            case BuildingType.OilRig:
                produceBoost = 38;
                break;
            case BuildingType.PowerPlant:
                produceBoost = 40;
                break;
        }
        ProduceLab.gameObject.SetActive(produceBoost != 0);
        CapacityLab.gameObject.SetActive(produceBoost != 0);
        if (produceBoost != 0)
        {
            // Each resource's capacity boost follows its production boost.
            ProduceLab.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(produceBoost)) + "/h";
            CapacityLab.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(produceBoost + 1));
        }
    }
}
