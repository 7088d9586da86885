/*
 * Protobuf login message with an int type and four strings; which credential strings are filled
 * depends on type.
 */
using ProtoBuf;

namespace net_pb
{
    [ProtoContract]
    public class C2SLogin
    {
        [ProtoMember(1)] public int type; // 1 device code, 2 account and password
        [ProtoMember(2)] public string account;
        [ProtoMember(3)] public string password;
        [ProtoMember(4)] public string devicecode;
        [ProtoMember(5)] public string device_type;
    }
}
