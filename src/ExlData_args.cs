/// <summary>
/// Places in a queue's args.values list (PBQueueTimeInfo.args) that the code reads by name.
/// </summary>
public class ExlData_args
{
    /// <summary>
    /// A building queue's gate state (QueuTimeGates): whether it is the second queue, opened with
    /// gold or an item. The plot is at 0.
    /// </summary>
    public const int CityJianGold = 3;
}
