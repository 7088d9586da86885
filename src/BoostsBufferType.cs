/// <summary>
/// Boost ids (RoleBoosts table) read through Game.RoleBoostsBufferMgr.
/// </summary>
public class BoostsBufferType
{
    /// <summary>
    /// Build speed, in ten-thousandths: a building queue takes its time / (1 + total / 10000).
    /// </summary>
    public const int BUILDING_TIME_SECOND = 1;
}
