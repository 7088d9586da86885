/// <summary>
/// Which activity time Game.ActivityMgr.GetTime gives: the running activity's end, the next one's start, or now.
/// </summary>
public enum GameTime
{
    CurTime = 0,
    CurActivityTime = 1,
    TimeNext = 2,
}
