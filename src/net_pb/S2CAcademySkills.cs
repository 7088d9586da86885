using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The skills the player has researched in the research lab: key the SkillType id, value its
    /// level.
    /// </summary>
    [ProtoContract]
    public class S2CAcademySkills
    {
        [ProtoMember(1)] public List<PBIntKeyValue> skills = new List<PBIntKeyValue>();
    }
}
