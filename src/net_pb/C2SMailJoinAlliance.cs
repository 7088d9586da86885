/*
 * Protobuf message pairing a mail_id with an alliance_id, both longs.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SMailJoinAlliance
    {
        [ProtoMember(1)] public long mail_id;
        [ProtoMember(2)] public long alliance_id;
    }
}
