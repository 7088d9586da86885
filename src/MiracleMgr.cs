using net_pb;
using UnityEngine;

/// <summary>
/// The wonder screens (Game.MiracleMgr): which player a wonder window acts for.
/// </summary>
public class MiracleMgr
{
    /// <summary>The wonder holder's names: white for others, blue for the player (or the emperor's own view), cyan for an alliance member.</summary>
    public static Color whiteColor = Color.white;
    public static Color blueColor = new Color(0f, 0.6f, 1f);
    public static Color qingseColor = new Color(0f, 1f, 1f);

    /// <summary>
    /// 1 while the window acts for another player (OtherInfo), 0 for the player.
    /// </summary>
    public int IsOtherInfo;
    public S2COtherAttbrInfo OtherInfo;
    public long OtherInfoRoleId;
}
