/// <summary>
/// Boost ids (RoleBoosts table) that the achievement screens read.
/// </summary>
public enum Achivement_Type
{
    TroopSpeedBoost = 1,
}
