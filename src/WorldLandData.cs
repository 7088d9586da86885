using net_pb;

/// <summary>
/// A world tile with what stands on it.
/// </summary>
public class WorldLandData : SWorldLandData
{
    public PBRss res;
}
