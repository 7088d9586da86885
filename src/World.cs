using System.Collections.Generic;
using net_pb;

/// <summary>
/// The world map: the marches seen on it.
/// </summary>
public class World
{
    public static World Instance = new World();

    public List<PBMarchInfo> CachedMarchList = new List<PBMarchInfo>();

    /// <summary>
    /// A seen march of the type whose target is the tile (x, y), or null.
    /// </summary>
    public PBMarchInfo GetCachedMarchByIndex(int x, int y, int marchType)
    {
        return MyMarchListMgr.FindMarch(CachedMarchList, x, y, marchType);
    }
}
