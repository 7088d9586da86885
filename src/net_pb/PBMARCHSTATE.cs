namespace net_pb
{
    /// <summary>
    /// The state of a march (PBMarchInfo.state).
    /// </summary>
    public enum PBMARCHSTATE
    {
        MARCH_STATE_RUN = 1,
        MARCH_STATE_TODIE = 3,
        MARCH_STATE_DIE = 4,
    }
}
