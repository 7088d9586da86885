using net_pb;

/// <summary>
/// The storehouse building's window: the building title (upgrade, demolish) and its upgrade page.
/// </summary>
public class StoreHouseUI : BuildingWindow
{
    public void InitStoreHouse(S2CBuildingInfo building)
    {
        ShowBuilding(building);
        AddTitleAndUpgradePage(building);
    }
}
