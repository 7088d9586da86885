using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Builds a building of the type on a slot (opt_type 0: for time; 1: at once for gold).
    /// </summary>
    [ProtoContract]
    public class C2SBuild
    {
        [ProtoMember(1)] public int build_id;
        [ProtoMember(2)] public int land_id;
        [ProtoMember(3)] public int opt_type;
    }
}
