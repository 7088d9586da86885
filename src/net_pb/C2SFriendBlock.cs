/*
 * Protobuf message naming a role by role_id and sending its name, alliance tag, avatar and power
 * along.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SFriendBlock
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string alliance_tag;
        [ProtoMember(4)] public string avatar;
        [ProtoMember(5)] public int power;
    }
}
