using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The plane on one deck slot of a carrier.
    /// </summary>
    [ProtoContract]
    public class PBIntPlaneInfo
    {
        [ProtoMember(1)] public int gridId;
        [ProtoMember(2)] public PBPlaneInfo info;
    }
}
