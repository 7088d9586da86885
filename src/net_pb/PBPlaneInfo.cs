using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A plane (the plane part of a hangar item).
    /// </summary>
    [ProtoContract]
    public class PBPlaneInfo
    {
        [ProtoMember(1)] public int produce_id; // the plane's own id
        [ProtoMember(2)] public int plane_id; // AirPlane id
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public long exp;
    }
}
