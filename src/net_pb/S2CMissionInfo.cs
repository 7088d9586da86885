using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A change of the main quest: state 1 the quests changed, 2 the quest of category group (from 1) moved on.
    /// </summary>
    [ProtoContract]
    public class S2CMissionInfo
    {
        [ProtoMember(1)] public int group;
        [ProtoMember(2)] public int state;
    }
}
