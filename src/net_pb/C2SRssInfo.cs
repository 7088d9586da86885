using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks for what stands on one world tile now; the answer is S2CRssInfo.
    /// </summary>
    [ProtoContract]
    public class C2SRssInfo
    {
        [ProtoMember(1)] public PBPoint point;
    }
}
