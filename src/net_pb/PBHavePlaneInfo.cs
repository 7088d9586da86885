using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's plane making: opt 0 when no plane waits to be claimed; the plane that was made.
    /// </summary>
    [ProtoContract]
    public class PBHavePlaneInfo
    {
        [ProtoMember(1)] public int opt;
        [ProtoMember(2)] public int plane_id;
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int produce_id;
    }
}
