using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A value per role id.
    /// </summary>
    [ProtoContract]
    public class PBLongIntKeyValue
    {
        [ProtoMember(1)] public long key;
        [ProtoMember(2)] public int value;
    }
}
