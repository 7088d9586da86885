namespace net_pb
{
    /// <summary>
    /// GameConfig rows that the code names.
    /// </summary>
    public enum PBGameConfigID
    {
        allianceMemberMax = 5,
    }
}
