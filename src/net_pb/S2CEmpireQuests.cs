using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The player's empire quests: key the EmpireQuest id, value its state (0 to do, 1 finished and
    /// its reward waiting, 2 reward collected). Sent on entering the game and after each collect.
    /// </summary>
    [ProtoContract]
    public class S2CEmpireQuests
    {
        [ProtoMember(1)] public List<PBIntKeyValue> quests = new List<PBIntKeyValue>();
    }
}
