namespace net_pb
{
    /// <summary>
    /// The state of a request for resources at the alliance tower.
    /// </summary>
    public enum PBAllianceResHelperOptState
    {
        PBAR_DOING = 1,
    }
}
