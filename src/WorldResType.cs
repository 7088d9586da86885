/// <summary>
/// Kinds of world tile (PBRss.type); 1-4 are the resource fields.
/// </summary>
public enum WorldResType
{
    RESTYPE_STATIONED = 5,
    RESTYPE_ACITY = 6,
    RESTYPE_RUIN = 7,
    RESTYPE_LITTLEWONDER = 8,
    RESTYPE_ALLBUILDING = 9,
}
