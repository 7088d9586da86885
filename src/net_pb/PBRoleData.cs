using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// One of the player's counters or switches.
    /// </summary>
    [ProtoContract]
    public class PBRoleData
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public long data;
    }
}
