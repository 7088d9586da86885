using System.Collections.Generic;

/// <summary>
/// The player's counters that start again each day (Game.DayCountMgr): 1 the loyalty gained today.
/// </summary>
public class DayCountMgr
{
    /// <summary>
    /// Counter type to today's value; every type the screens read is there, 0 until the server
    /// sends it.
    /// </summary>
    public Dictionary<int, int> DayCount = new Dictionary<int, int>();

    public DayCountMgr()
    {
        DayCount[1] = 0;
    }
}
