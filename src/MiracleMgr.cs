using net_pb;

/// <summary>
/// The wonder screens (Game.MiracleMgr): which player a wonder window acts for.
/// </summary>
public class MiracleMgr
{
    /// <summary>
    /// 1 while the window acts for another player (OtherInfo), 0 for the player.
    /// </summary>
    public int IsOtherInfo;
    public S2COtherAttbrInfo OtherInfo;
    public long OtherInfoRoleId;
}
