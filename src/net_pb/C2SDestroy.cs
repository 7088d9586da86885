using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Pulls down the building on a slot (opt_type 0: with the item, 1: for gold).
    /// </summary>
    [ProtoContract]
    public class C2SDestroy
    {
        [ProtoMember(1)] public int land_id;
        [ProtoMember(2)] public int opt_type;
    }
}
