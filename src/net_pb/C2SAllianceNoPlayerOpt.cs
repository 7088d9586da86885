/*
 * Protobuf message with an opt_type, an alliance_id and a string arg.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SAllianceNoPlayerOpt
    {
        [ProtoMember(1)] public int opt_type;
        [ProtoMember(2)] public long alliance_id;
        [ProtoMember(3)] public string arg;
    }
}
