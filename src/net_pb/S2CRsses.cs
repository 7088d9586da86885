using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// World tiles around the viewed area.
    /// </summary>
    [ProtoContract]
    public class S2CRsses
    {
    }
}
