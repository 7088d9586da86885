using net_pb;

/// <summary>
/// The shipyard building's window.
/// </summary>
public class DockyardUI : BuildingWindow
{
    public void Init(S2CBuildingInfo building)
    {
        ShowBuilding(building);
    }
}
