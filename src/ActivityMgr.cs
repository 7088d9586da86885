/// <summary>
/// The activities (Game.ActivityMgr): activities run by the hour of the server's day.
/// </summary>
public class ActivityMgr
{
    /// <summary>
    /// A time of the server's day (UTC): CurTime the seconds since midnight, CurActivityTime the
    /// hour (the running activity's hour), TimeNext the minutes since that hour began.
    /// </summary>
    public int GetTime(GameTime which)
    {
        long secondsOfDay = (Game.GetServerTimeMs() / 1000) % 86400;
        if (secondsOfDay < 0)
        {
            secondsOfDay += 86400;
        }
        switch (which)
        {
            case GameTime.CurActivityTime:
                return (int)(secondsOfDay / 3600);
            case GameTime.TimeNext:
                return (int)(secondsOfDay % 3600 / 60);
            default:
                return (int)secondsOfDay;
        }
    }
}
