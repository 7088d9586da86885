using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// An alliance operation (PBAllianceOptType, or the raw numbers the screens use: 12 dismiss, 13 leave).
    /// </summary>
    [ProtoContract]
    public class C2SAllianceOperate
    {
        [ProtoMember(1)] public int opt_type;
        [ProtoMember(2)] public long target_id; // a role id, or the gift index for a gift
        [ProtoMember(3)] public string arg1;
        [ProtoMember(4)] public string arg2;
        [ProtoMember(5)] public PBPlayerInfo player;
        [ProtoMember(6)] public string name;
        [ProtoMember(7)] public PBPoint point;
    }
}
