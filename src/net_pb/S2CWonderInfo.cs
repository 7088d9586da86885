using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The wonder and the alliance that holds it.
    /// </summary>
    [ProtoContract]
    public class S2CWonderInfo
    {
        [ProtoMember(1)] public string kingAllianceName;
        [ProtoMember(2)] public PBRss wonder;
    }
}
