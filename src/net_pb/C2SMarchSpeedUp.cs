using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SMarchSpeedUp
    {
        [ProtoMember(1)] public int num;
        [ProtoMember(2)] public int item_id;
    }
}
