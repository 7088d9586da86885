using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A daily (type 2) or alliance (type 4) quest: state 0 not started, 1 running, 2 ready to collect.
    /// </summary>
    [ProtoContract]
    public class S2CDailyMissionInfo
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public int type;
        [ProtoMember(3)] public int quality; // QuestType row
        [ProtoMember(4)] public int nameId; // QuestArg row
        [ProtoMember(5)] public int state;
        [ProtoMember(6)] public int time; // seconds the quest runs
        [ProtoMember(7)] public List<PBReward> rewards = new List<PBReward>();
    }
}
