using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// One round of a fight's script.
    /// </summary>
    [ProtoContract]
    public class S2CFightScript
    {
    }
}
