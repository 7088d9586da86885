/// <summary>
/// Named values of the game's entity columns.
/// </summary>
public class EntityEnumDesc
{
    /// <summary>
    /// Carrier quality, as in the CVQuality column.
    /// </summary>
    public enum Quality
    {
        Green = 2,
        Blue = 3,
        Purple = 4,
        Yellow = 5,
    }
}
