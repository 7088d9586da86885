using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// One of the player's carriers.
    /// </summary>
    [ProtoContract]
    public class S2CAirCraftCarrier
    {
        [ProtoMember(1)] public int produceId;
        [ProtoMember(2)] public int infoId; // CVData id
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int state; // 3 damaged
        [ProtoMember(5)] public int formationId;
        [ProtoMember(6)] public int currentHp;
        [ProtoMember(7)] public long exp;
        [ProtoMember(8)] public int skillPoint;
        [ProtoMember(9)] public long needTime; // seconds of repair left; -1 none
        [ProtoMember(10)] public List<PBIntPlaneInfo> battlePlane = new List<PBIntPlaneInfo>();
    }
}
