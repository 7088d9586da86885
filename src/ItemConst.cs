/// <summary>
/// Item and buff constants.
/// </summary>
public class ItemConst
{
    /// <summary>
    /// Boost ids (RoleBoosts table) of the alliance war effects.
    /// </summary>
    public enum EffectType
    {
        AlliancePartyMarchDist = 43,
        AlliancePartyQop = 44,
    }
}
