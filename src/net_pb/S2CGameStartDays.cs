using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Days since the server opened.
    /// </summary>
    [ProtoContract]
    public class S2CGameStartDays
    {
        [ProtoMember(1)] public int days;
    }
}
