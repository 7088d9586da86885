using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's score at the wonder: key the BermudaAward row, value the points.
    /// </summary>
    [ProtoContract]
    public class S2CWonderSeeScore
    {
        [ProtoMember(1)] public PBIntKeyValue score;
    }
}
