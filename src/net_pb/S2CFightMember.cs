using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A unit in a fight: its grid position, ship count and troop id.
    /// </summary>
    [ProtoContract]
    public class S2CFightMember
    {
        [ProtoMember(1)] public int pos;
        [ProtoMember(2)] public int num;
        [ProtoMember(3)] public long troopId;
    }
}
