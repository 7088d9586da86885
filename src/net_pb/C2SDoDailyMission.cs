using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Starts a daily or alliance quest.
    /// </summary>
    [ProtoContract]
    public class C2SDoDailyMission
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public int type;
    }
}
