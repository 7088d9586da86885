/*
 * A protobuf-net message with a role id, a name, a power value and an online bool.
 */
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// A friend.
    /// </summary>
    [ProtoContract]
    public class S2CFriendInfo
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public long power;
        [ProtoMember(4)] public bool online;
    }
}
