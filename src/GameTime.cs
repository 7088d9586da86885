/// <summary>
/// Which time of the server's day Game.ActivityMgr.GetTime gives: now, the running activity's
/// hour, or the time since that hour began.
/// </summary>
public enum GameTime
{
    CurTime = 0,
    CurActivityTime = 1,
    TimeNext = 2,
}
