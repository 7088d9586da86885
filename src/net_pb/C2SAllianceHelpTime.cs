/*
 * Protobuf message with role and user ids, a queue_type and index, and an int named all.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SAllianceHelpTime
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public int queue_type;
        [ProtoMember(3)] public int index;
        [ProtoMember(4)] public long user_id;
        [ProtoMember(5)] public int all;
    }
}
