/*
 * Protobuf message carrying one long role_id under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SFriendUnblock
    {
        [ProtoMember(1)] public long role_id;
    }
}
