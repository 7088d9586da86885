using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The monthly cards that the player bought (pay ids).
    /// </summary>
    [ProtoContract]
    public class S2CMonthRewards
    {
        [ProtoMember(1)] public PBInts ids;
    }
}
