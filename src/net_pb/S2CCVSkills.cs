using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A carrier's skills: key the CVSkill id, value its level.
    /// </summary>
    [ProtoContract]
    public class S2CCVSkills
    {
        [ProtoMember(1)] public int produceId;
        [ProtoMember(2)] public List<PBIntKeyValue> skills = new List<PBIntKeyValue>();
    }
}
