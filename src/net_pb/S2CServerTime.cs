using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class S2CServerTime
    {
        [ProtoMember(1)] public long server_time; // unix time in milliseconds
    }
}
