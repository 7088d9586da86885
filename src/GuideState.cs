/// <summary>
/// GamePlayerConfig.Guide: whether the beginner guide is ready to run.
/// </summary>
public enum GuideState
{
    e_Ready = 1,
}
