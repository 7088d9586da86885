using UnityEngine;

/// <summary>
/// The window that sends resources to another player.
/// </summary>
public class TrafficResouHelp : MonoBehaviour
{
    public long UserId;
    public long RoleId;
    public bool FromAlliance;

    public void InitMarket(long userId, long roleId, bool fromAlliance)
    {
        UserId = userId;
        RoleId = roleId;
        FromAlliance = fromAlliance;
    }
}
