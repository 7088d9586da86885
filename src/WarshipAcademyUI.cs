using net_pb;

/// <summary>
/// The warship academy building's window.
/// </summary>
public class WarshipAcademyUI : BuildingWindow
{
    public void Init(S2CBuildingInfo building)
    {
        ShowBuilding(building);
    }
}
