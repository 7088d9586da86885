using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The answer to C2SFullScreenGet: the pay id of the offer that the city's full-screen offer
    /// button shows now, -1 when there is none.
    /// </summary>
    [ProtoContract]
    public class S2CFullScreen
    {
        [ProtoMember(1)] public int pay_id;
    }
}
