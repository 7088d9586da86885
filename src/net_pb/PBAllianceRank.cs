namespace net_pb
{
    /// <summary>
    /// A member's rank in an alliance (1 the lowest, 5 the leader).
    /// </summary>
    public enum PBAllianceRank
    {
        ALLIANCE_PRINCIPAL = 4,
    }
}
