using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's points in a running event, and the points of the player's alliance.
    /// </summary>
    [ProtoContract]
    public class S2CEventInfo
    {
        [ProtoMember(1)] public long user_point;
        [ProtoMember(2)] public long alliance_point;
    }
}
