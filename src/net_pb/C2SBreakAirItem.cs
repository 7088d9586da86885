using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Breaks a plane in the hangar into materials (the item id of the plane).
    /// </summary>
    [ProtoContract]
    public class C2SBreakAirItem
    {
        [ProtoMember(1)] public int item_id;
    }
}
