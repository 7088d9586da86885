using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// One side of a fight: its carrier's state when the fight ended.
    /// </summary>
    [ProtoContract]
    public class S2CFightRole
    {
        [ProtoMember(1)] public List<S2CFightMember> member = new List<S2CFightMember>();
        [ProtoMember(2)] public int level;
        [ProtoMember(3)] public int hp;
        [ProtoMember(4)] public int currentHp;
        [ProtoMember(5)] public long addExp;
        [ProtoMember(6)] public long exp;
        [ProtoMember(7)] public long roleId; // the side's role, so a player knows which side is his
    }
}
