/// <summary>
/// Operation codes of GameSendMsg.C2SAllianceOperate.
/// </summary>
public enum NetClientOpType
{
    ALLIANCE_JOIN = 1,
    ALLIANCE_BUILD_TOWER = 2,
    ALLIANCE_MOVE_TOWER = 3,
}
