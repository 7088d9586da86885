/// <summary>
/// Boost ids (RoleBoosts table) read through Game.RoleBoostsBufferMgr.
/// </summary>
public class BoostsBufferType
{
    /// <summary>
    /// Seconds taken off every building queue.
    /// </summary>
    public const int BUILDING_TIME_SECOND = 2;
}
