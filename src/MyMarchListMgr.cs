using System.Collections.Generic;
using net_pb;

/// <summary>
/// The player's own marches.
/// </summary>
public class MyMarchListMgr
{
    public List<PBMarchInfo> MarchList = new List<PBMarchInfo>();

    /// <summary>
    /// The player's march of the type whose target is the tile (x, y), or null.
    /// </summary>
    public PBMarchInfo GetBattleMarchByIndex(int x, int y, int marchType)
    {
        return FindMarch(MarchList, x, y, marchType);
    }

    /// <summary>
    /// The player's first march of the type (9 carries wounded ships home), or null.
    /// </summary>
    public PBMarchInfo GetBattleMarchByMarchType(int marchType)
    {
        foreach (PBMarchInfo march in MarchList)
        {
            if (march.marchType == marchType)
            {
                return march;
            }
        }
        return null;
    }

    public static PBMarchInfo FindMarch(List<PBMarchInfo> marches, int x, int y, int marchType)
    {
        foreach (PBMarchInfo march in marches)
        {
            if (march.target.x == x && march.target.y == y && march.marchType == marchType)
            {
                return march;
            }
        }
        return null;
    }
}
