/*
 * Protobuf message naming a queue_type and index, plus a type, an item_id, a string arg and a num.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SQueueTimeSpeedUp
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public int queue_type;
        [ProtoMember(3)] public int index;
        [ProtoMember(4)] public int item_id;
        [ProtoMember(5)] public string arg;
        [ProtoMember(6)] public int num;
    }
}
