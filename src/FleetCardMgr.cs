using System.Collections.Generic;
using net_pb;

/// <summary>
/// The planes that the fleet card shows flying, taken from the hangar (Game.AirPlaneMgr).
/// </summary>
public class FleetCardMgr
{
    /// <summary>
    /// Every plane in the hangar, in the hangar's order; empty before the items arrived.
    /// </summary>
    public List<PBPlaneInfo> GetNewAllPlane()
    {
        List<PBPlaneInfo> planes = new List<PBPlaneInfo>();
        if (Game.AirPlaneMgr == null)
        {
            return planes;
        }
        foreach (PBItem item in Game.AirPlaneMgr.AirList)
        {
            if (item.plane != null)
            {
                planes.Add(item.plane);
            }
        }
        return planes;
    }
}
