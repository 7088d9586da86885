using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The answer of an alliance operation.
    /// </summary>
    [ProtoContract]
    public class S2CAllianceOperate
    {
        [ProtoMember(1)] public int opt_type;
        [ProtoMember(2)] public long be_opt_role_id; // the role (or alliance) operated on
        [ProtoMember(3)] public int no_player; // 1 the answer to C2SAllianceNoPlayerOpt
    }
}
