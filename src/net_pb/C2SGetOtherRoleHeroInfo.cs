/*
 * Protobuf message with user_id and role_id longs under tags 1 and 2.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SGetOtherRoleHeroInfo
    {
        [ProtoMember(1)] public long user_id;
        [ProtoMember(2)] public long role_id;
    }
}
