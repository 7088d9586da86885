/// <summary>
/// Which troops of a march list: defenders or a rally.
/// </summary>
public enum MarchInfo_EType
{
    MarchInfo_EType_Rally = 1,
    MarchInfo_EType_Defend = 2,
}
