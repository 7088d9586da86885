using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The rewards of a mail.
    /// </summary>
    [ProtoContract]
    public class PBMailRewards
    {
        [ProtoMember(1)] public int activityType;
        [ProtoMember(2)] public int eventType;
        [ProtoMember(3)] public int arg; // a place, or points
        [ProtoMember(4)] public List<int> gifts = new List<int>(); // AllianceGift quality ids; 0 ends the list
        [ProtoMember(5)] public List<PBReward> rewards = new List<PBReward>();
        [ProtoMember(6)] public int pirate; // a PirateData id
    }
}
