using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// An item in the player's bag.
    /// </summary>
    [ProtoContract]
    public class PBItem
    {
        [ProtoMember(1)] public int item_id;
        [ProtoMember(2)] public int num;
        [ProtoMember(3)] public PBPlaneInfo plane; // set for a plane in the hangar
    }
}
