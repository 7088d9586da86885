namespace net_pb
{
    /// <summary>
    /// The message id carried in each frame. A member's name is the name of its message class, so
    /// Frame finds the class from the id and the id from the class.
    /// </summary>
    public enum MsgId
    {
        C2SCheckVersion = 1,
        S2CCheckVersion = 2,
        C2SLogin = 3,
        S2CLogin = 4,
        C2SEnterServer = 5,
        S2CEnterServer = 6,
        C2SLoginAuth = 7,
        S2CEnterGame = 8,
        C2SServerTime = 9,
        S2CServerTime = 10,
        C2SLoginOut = 11,
    }
}
