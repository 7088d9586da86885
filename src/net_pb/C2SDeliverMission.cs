using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Collects the reward of a finished quest of a type (1 the empire quests).
    /// </summary>
    [ProtoContract]
    public class C2SDeliverMission
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public int id;
    }
}
