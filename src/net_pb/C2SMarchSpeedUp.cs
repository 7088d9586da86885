using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Speeds the march up with the item.
    /// </summary>
    [ProtoContract]
    public class C2SMarchSpeedUp
    {
        [ProtoMember(1)] public int march_id;
        [ProtoMember(2)] public int item_id;
    }
}
