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
        [ProtoMember(4)] public string goodsId; // the store product
        [ProtoMember(5)] public string pay; // the price in dollars
        [ProtoMember(6)] public string payShould; // the price before the discount, as a multiple of the price
        [ProtoMember(7)] public int getgold;
        [ProtoMember(8)] public string heading; // a Translation key
        [ProtoMember(9)] public string res;
        [ProtoMember(10)] public string reward; // the reward items, "item_id:count,item_id:count"
        [ProtoMember(11)] public int rewardBonus;
        [ProtoMember(12)] public int rewardCnd; // what starts the offer: 0 always, 1 power, 2 a building level, 3 a title
        [ProtoMember(13)] public long rewardCndnum;
        [ProtoMember(14)] public int rewardHour; // hours the offer lasts after it started
        [ProtoMember(15)] public int rewardLimit;
        [ProtoMember(16)] public int rewardOrder;
        [ProtoMember(17)] public int rewardSpecial;
        [ProtoMember(18)] public string rewardStatus;
        [ProtoMember(19)] public string rewardText;
        [ProtoMember(20)] public string rewardTs; // the end date
        [ProtoMember(21)] public string startingTime; // the start date
        [ProtoMember(22)] public string carrierR; // a texture path
    }
}
