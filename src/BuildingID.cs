/// <summary>
/// Fixed building ids (BuildingID column of the Building table).
/// </summary>
public enum BuildingID
{
    TENTAGON = 9,
}
