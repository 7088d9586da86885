using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Upgrades the building on a slot (opt_type 0: for time; 1: at once for gold).
    /// </summary>
    [ProtoContract]
    public class C2SUpgrade
    {
        [ProtoMember(1)] public int land_id;
        [ProtoMember(2)] public int opt_type;
    }
}
