/// <summary>
/// What a march sent from the world map does.
/// </summary>
public enum WorldMarchEnum
{
    AttackLand = 0,
    OccupyLand = 1,
    AttackCity = 2,
    CityRally = 3,
    QijiRally = 4,
    LittleWonder = 5,
    PVEAttack = 6,
    PVERally = 7,
    AttackRes = 8,
    OccupyRes = 9,
}
