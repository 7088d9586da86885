using System.Collections.Generic;
using net_pb;

/// <summary>
/// The player's carriers (Game.CVMgr).
/// </summary>
public class CVMgr
{
    public List<S2CAirCraftCarrier> CVInfoList = new List<S2CAirCraftCarrier>();
}
