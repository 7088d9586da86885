using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A reward: type 1 gold, 2 uranium, 3 electric, 4 oil with arg1 the amount; type 7 an item
    /// with arg1 its id and arg2 the count.
    /// </summary>
    [ProtoContract]
    public class PBReward
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public long arg1;
        [ProtoMember(3)] public int arg2;
    }
}
