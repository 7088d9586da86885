using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// Asks whether the account is bound; the answer is S2CBindInfo.
    /// </summary>
    [ProtoContract]
    public class C2SGetBindInfo
    {
    }
}
