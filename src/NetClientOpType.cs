/// <summary>
/// Operation codes of GameSendMsg.C2SAllianceOperate.
/// </summary>
public enum NetClientOpType
{
    ALLIANCE_JOIN = 2, // the map's invitation: the same request as the profile's invite (PBAllianceOptType.ALLIANCE_OPT_INVITE)
    ALLIANCE_BUILD_TOWER = 14, // a code of its own
    ALLIANCE_MOVE_TOWER = 3,
}
