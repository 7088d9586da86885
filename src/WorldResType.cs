/// <summary>
/// Kinds of world tile (PBRss.type): 4 is the wonder, 5 a stationed point, 6 a city, 7 to 10 the
/// resource tiles (electric, oil, uranium, rare earth; WorldResInfo reads them by number), and
/// after them the ruin, the mini wonder and the alliance building.
/// </summary>
public enum WorldResType
{
    RESTYPE_STATIONED = 5,
    RESTYPE_ACITY = 6,
    RESTYPE_RUIN = 11,
    RESTYPE_LITTLEWONDER = 12,
    RESTYPE_ALLBUILDING = 13,
}
