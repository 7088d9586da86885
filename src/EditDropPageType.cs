/// <summary>
/// Terrain kinds of the world map's land tiles (SWorldLandData.landType).
/// </summary>
public enum EditDropPageType
{
    SenLin = 1,
    HuangJin = 2,
    MoJing = 3,
}
