/*
 * Protobuf message carrying one long fight_id under tag 1.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SShowFight
    {
        [ProtoMember(1)] public long fight_id;
    }
}
