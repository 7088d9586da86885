/// <summary>
/// Ids of buffs (Buff table) that the code checks for.
/// </summary>
public enum BuffItemID
{
    CityProtect = 1,
}
