using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// One slot of the player's city and its building.
    /// </summary>
    [ProtoContract]
    public class S2CBuildingInfo
    {
        [ProtoMember(1)] public int id; // the slot (land) id
        [ProtoMember(2)] public int type; // the building type, 0 none
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int state; // 1 normal, 2 being built, 3 being upgraded, 4 being pulled down (BuildingState)
        [ProtoMember(5)] public bool is_empty;
        [ProtoMember(6)] public int unlock; // 0 locked, 1 unlocked
        [ProtoMember(7)] public long summary_time; // a resource building's time of last collection, unix seconds
    }
}
