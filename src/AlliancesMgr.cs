using net_pb;

/// <summary>
/// The player's alliance (Game.AlliancesMgr).
/// </summary>
public class AlliancesMgr
{
    /// <summary>
    /// Null while the player is in no alliance.
    /// </summary>
    public PBAllianceInfo AllianceInfo;

    /// <summary>
    /// True while the player is in an alliance.
    /// </summary>
    public bool AllianceState
    {
        get { return AllianceInfo != null; }
    }
}
