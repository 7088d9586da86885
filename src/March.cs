/// <summary>
/// A march on the world map.
/// </summary>
public class March
{
    /// <summary>
    /// Where a march is (PBMarchInfo.state).
    /// </summary>
    public enum MarchState
    {
        WaitForBattle = 2,
        Returning = 3,
        WaitForInstance = 4,
    }
}
