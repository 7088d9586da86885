using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The ships of one grid of a formation.
    /// </summary>
    [ProtoContract]
    public class C2SFormationWarshipArrange
    {
        [ProtoMember(1)] public int gridId;
        [ProtoMember(2)] public int warshipId;
        [ProtoMember(3)] public int num;
    }
}
