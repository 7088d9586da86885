using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A watch tower entry that went away.
    /// </summary>
    [ProtoContract]
    public class S2CWatchInfoRemove
    {
        [ProtoMember(1)] public long id;
        [ProtoMember(2)] public int type;
    }
}
