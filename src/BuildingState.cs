/// <summary>
/// Build state of a city building (S2CBuildingInfo.state).
/// </summary>
public enum BuildingState
{
    EBuildState_Normal = 0,
}
