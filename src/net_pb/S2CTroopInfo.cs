using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Wounded ships of one troop type.
    /// </summary>
    [ProtoContract]
    public class S2CTroopInfo
    {
        [ProtoMember(1)] public int id;
        [ProtoMember(2)] public int count;
    }
}
