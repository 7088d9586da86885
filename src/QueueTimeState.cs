/// <summary>
/// What a queue row shows: nothing running, a countdown, or a finished plane waiting to be
/// collected.
/// </summary>
public enum QueueTimeState
{
    Idle,
    Running,
    CollectFly,
}
