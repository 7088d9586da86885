/// <summary>
/// What stands on a world tile (PBRss.type). The resource tiles run from Wood to Silver.
/// </summary>
public enum MapType
{
    City = 1,
    Rally = 2,
    ConstantIgnore = 3,
    Pirate = 4,
    Wood = 11,
    Silver = 12,
}
