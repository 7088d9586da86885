namespace net_pb
{
    /// <summary>
    /// What a player outside an alliance does to an alliance (C2SAllianceNoPlayerOpt).
    /// </summary>
    public enum PBAllianceNoPlayerOptType
    {
        OPT_CHECKAPPLY = 1,
        OPT_DENYINVITE = 2,
    }
}
