using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// What stands on a world tile.
    /// </summary>
    [ProtoContract]
    public class PBRss
    {
        [ProtoMember(1)] public int state;
        [ProtoMember(2)] public PBPoint point;
        [ProtoMember(3)] public int type;
        [ProtoMember(4)] public long roleId;
        [ProtoMember(5)] public long userId;
    }
}
