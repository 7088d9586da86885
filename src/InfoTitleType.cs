/// <summary>
/// Layout of the title row of the information window: how many value columns it has.
/// </summary>
public enum InfoTitleType
{
    INFO_TYPE_2 = 2,
    INFO_TYPE_3 = 3,
    INFO_TYPE_4 = 4,
}
