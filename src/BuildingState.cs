/// <summary>
/// Build state of a city building (S2CBuildingInfo.state): 1 normal (the building windows offer
/// upgrade and demolish only then), 2 being built, 3 being upgraded, 4 being pulled down.
/// </summary>
public enum BuildingState
{
    EBuildState_Normal = 1,
}
