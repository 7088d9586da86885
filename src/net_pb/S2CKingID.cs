using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The king of a kingdom (server): the role that holds the title, 0 while the kingdom has none.
    /// </summary>
    [ProtoContract]
    public class S2CKingID
    {
        [ProtoMember(1)] public int server_id;
        [ProtoMember(2)] public long role_id;
    }
}
