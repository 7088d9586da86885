using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A carrier as another player's watch tower report shows it.
    /// </summary>
    [ProtoContract]
    public class S2CAirCraftCarrierMini
    {
        [ProtoMember(1)] public int infoId;
        [ProtoMember(2)] public int level;
        [ProtoMember(3)] public int currentHp;
    }
}
