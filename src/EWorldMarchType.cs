/// <summary>
/// Rally march kinds (PBMarchInfo.marchType).
/// </summary>
public enum EWorldMarchType
{
    RALLY_ATTACK = 11,
    RALLY_WARRIOR = 12,
}
