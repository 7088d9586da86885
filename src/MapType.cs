/// <summary>
/// What stands on a world tile (PBRss.type), as WorldArmSendFormationUI tells the march apart; the
/// same numbers DockFormationInfo.InitSendArmy reads (5 a city, 4 the wonder's rally, 6 a tile to
/// attack, 11 a pirate, 7 to 10 the resource tiles from Wood to Silver).
/// </summary>
public enum MapType
{
    City = 5,
    Rally = 4,
    ConstantIgnore = 6,
    Pirate = 11,
    Wood = 7,
    Silver = 10,
}
