using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Remakes a plane in the hangar (the item id of the plane).
    /// </summary>
    [ProtoContract]
    public class C2SRemakePlane
    {
        [ProtoMember(1)] public int item_id;
    }
}
