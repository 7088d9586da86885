/// <summary>
/// Separators of the list fields in the data tables ("id:count,id:count").
/// </summary>
public class StaticValue
{
    public const char COMMA_CHAR = ',';
    public const char COLON_CHAR = ':';
}
