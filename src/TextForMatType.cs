/// <summary>
/// Text ids (Text table) named in code.
/// </summary>
public enum TextForMatType
{
    TroopControl_TroopRegular = 4910,
    TroopControl_TroopRegularJiJie = 4911,
    Text_No_League_Rally = 4912,
    HomeLand_Faction_HomeLand_Win_1 = 4913,
    HomeLand_Faction_HomeLand_Loss_1 = 4914,
    ID_hao = 4915,
}
