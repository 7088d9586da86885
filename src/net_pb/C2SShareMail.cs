/*
 * Protobuf message pairing a role_id with a mail_id, both longs.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SShareMail
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public long mail_id;
    }
}
