using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A player on the block list.
    /// </summary>
    [ProtoContract]
    public class S2CFriendBlock
    {
        [ProtoMember(1)] public long roleId;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string allianceTag;
        [ProtoMember(4)] public string avatar;
        [ProtoMember(5)] public int power;
    }
}
