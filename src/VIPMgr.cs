/// <summary>
/// The player's VIP (Game.VIPMgr).
/// </summary>
public class VIPMgr
{
    /// <summary>
    /// True while the player's VIP time runs.
    /// </summary>
    private bool IsActive()
    {
        return Singleton<Game>.Instance.ClientRoleInfo != null
            && Singleton<Game>.Instance.ClientRoleInfo.vip_expire_time > Game.GetServerTimeMs() / 1000;
    }

    public bool GetifActive()
    {
        return IsActive();
    }

    /// <summary>
    /// Seconds of VIP time left; 0 when it does not run.
    /// </summary>
    public double CountDown
    {
        get
        {
            if (!IsActive())
            {
                return 0;
            }
            return Singleton<Game>.Instance.ClientRoleInfo.vip_expire_time - Game.GetServerTimeMs() / 1000.0;
        }
    }

    /// <summary>
    /// A limit of the player's VIP level from the VIPLimit table (FREE_TIME: the seconds a queue
    /// may have left to finish it for free); 0 while the VIP time does not run.
    /// </summary>
    public int GetVIPLimit(VIPEnum limit)
    {
        if (!IsActive())
        {
            return 0;
        }
        ExlRow row = ExlDataMgr.VIPLimit.GetRowById(Singleton<Game>.Instance.ClientRoleInfo.vip_level);
        if (row == null)
        {
            return 0;
        }
        switch (limit)
        {
            case VIPEnum.FREE_TIME:
                return (int)row.GetRowField(ExlField_VIPLimit.FreeTime);
            default:
                return 0;
        }
    }
}
