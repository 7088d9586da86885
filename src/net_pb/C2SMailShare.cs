/*
 * Protobuf message carrying one long mail_id under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SMailShare
    {
        [ProtoMember(1)] public long mail_id;
    }
}
