using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Shares a world position in the alliance chat: its kind, a name, a level and its coordinates.
    /// </summary>
    [ProtoContract]
    public class C2SShareLand
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int x;
        [ProtoMember(5)] public int y;
    }
}
