/// <summary>
/// Server constants for marches (PBMarchInfo.state and PBMarchInfo.marchType).
/// </summary>
public static class Constants
{
    /// <summary>
    /// The explicit values are compared with received numbers, so renumbering a member changes its
    /// meaning; an unlisted number still casts without error.
    /// </summary>
    public enum MARCH_STATE
    {
        RUNNING = 1,
        ARRIVED = 2,
        FIGHTING = 3,
        RETURN = 4,
        CAMPING = 5,
        CAMPING_RETURNING = 6,
        BACK_TARGE = 7,
        BACK_TARGE_ING = 8,
        CA_ATTACK_GATE_ING = 9,
        INEFFECTIVEING = 10,
    }

    public enum MARCH_TYPE
    {
        REPATRIATE = 20,
        OCCUPY_RETURN = 21,
    }
}
