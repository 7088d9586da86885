using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A pay bundle; specialGoods 3 marks a monthly card.
    /// </summary>
    [ProtoContract]
    public class S2CPayReward
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public int specialGoods;
        [ProtoMember(3)] public int payGroup;
    }
}
