using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A pirate fleet moved on to its next phase (type) on the way from (x, y) to (target_x, target_y).
    /// </summary>
    [ProtoContract]
    public class C2SPointAndType
    {
        [ProtoMember(1)] public int x;
        [ProtoMember(2)] public int y;
        [ProtoMember(3)] public int target_x;
        [ProtoMember(4)] public int target_y;
        [ProtoMember(5)] public long start_time;
        [ProtoMember(6)] public int attack_level;
        [ProtoMember(7)] public int num;
        [ProtoMember(8)] public int type;
    }
}
