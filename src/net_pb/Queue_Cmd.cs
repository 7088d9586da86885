namespace net_pb
{
    /// <summary>
    /// What a building slot is doing when a screen opens it (S2CBuildingInfo.state).
    /// </summary>
    public enum Queue_Cmd
    {
        ENew = 0,
    }
}
