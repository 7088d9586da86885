/// <summary>
/// Which troops of a rally: the rally itself or its defenders.
/// </summary>
public enum RallyTpye
{
    RallyTpye_Rally = 1,
    RallyTpye_Defend = 2,
}
