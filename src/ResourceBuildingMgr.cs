using net_pb;
using UnityEngine;

/// <summary>
/// The window of a resource building: what the player's buildings of its kind make an hour and
/// can hold (the production and capacity boosts of the resource).
/// </summary>
public class ResourceBuildingMgr : BuildingWindow
{
    public UILabel ProduceLab;
    public UILabel CapacityLab;

    public void Init(S2CBuildingInfo building)
    {
        ShowBuilding(building);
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
