/*
 * Groups seven nested protobuf messages under tags 1 to 7. Each is a reference that stays null
 * when absent, and protobuf-net writes nothing for a null member.
 */
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// What a mail carries besides its text.
    /// </summary>
    [ProtoContract]
    public class PBMailAccessory
    {
        [ProtoMember(1)] public PBFightMail fightMail;
        [ProtoMember(2)] public PBMailMiniWonder miniWonder;
        [ProtoMember(3)] public PBMailInvite Invite;
        [ProtoMember(4)] public PBInt count;
        [ProtoMember(5)] public PBStringKeyValue name;
        [ProtoMember(6)] public PBPoint point;
        [ProtoMember(7)] public PBMailRewards rewards;
    }
}
