using net_pb;

/// <summary>
/// A world tile with what stands on it, and the object that draws it while it is on the map.
/// </summary>
public class WorldLandData : SWorldLandData
{
    public PBRss res;
    public WorldLandObj worldLandObj;

    /// <summary>
    /// The tile's map data (its land and water type and place).
    /// </summary>
    public SWorldLandData Data
    {
        get { return this; }
    }
}
