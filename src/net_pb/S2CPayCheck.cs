using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Whether a pay bundle can be bought: key the pay id, value its state.
    /// </summary>
    [ProtoContract]
    public class S2CPayCheck
    {
        [ProtoMember(1)] public PBIntKeyValue info;
    }
}
