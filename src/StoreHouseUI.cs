using net_pb;

/// <summary>
/// The storehouse building's window.
/// </summary>
public class StoreHouseUI : BuildingWindow
{
    public void InitStoreHouse(S2CBuildingInfo building)
    {
        ShowBuilding(building);
    }
}
