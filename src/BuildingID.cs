/// <summary>
/// Building ids (S2CBuildingInfo.id, the place in the city) that the code names: the tentagon
/// stands on place 9.
/// </summary>
public enum BuildingID
{
    TENTAGON = 9,
}
