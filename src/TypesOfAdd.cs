/// <summary>
/// How a skill bonus is added: a flat value or a percentage.
/// </summary>
public enum TypesOfAdd
{
    value = 1,
    Percentage = 2,
}
