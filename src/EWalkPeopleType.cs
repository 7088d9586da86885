/// <summary>
/// Kinds of people walking in the city.
/// </summary>
public enum EWalkPeopleType
{
    EMOVE,
}
