using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// How many times the player has claimed a carrier of the CVData id (its GetNum claims of the
    /// carrier research list).
    /// </summary>
    [ProtoContract]
    public class S2CCVReveice
    {
        [ProtoMember(1)] public int info_id;
        [ProtoMember(2)] public int num;
    }
}
