using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// One of the player's carriers.
    /// </summary>
    [ProtoContract]
    public class S2CAirCraftCarrier
    {
        [ProtoMember(1)] public long produceId;
        [ProtoMember(2)] public int infoId; // CVData id
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int state; // 3 damaged
        [ProtoMember(5)] public int formationId;
        [ProtoMember(6)] public int currentHp;
    }
}
