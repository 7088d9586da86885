/// <summary>
/// The operation of an alliance request (C2SAllianceOperate.opt_type). In the global namespace
/// because the files that use it name it both with `using net_pb` and without.
/// </summary>
public enum PBAllianceOptType
{
    ALLIANCE_OPT_INVITE = 2,
    ALLIANCEOPT_ACCEPT = 4,
    ALLIANCEOPT_REJECT = 5,
    ALLIANCE_OPT_UP_RANK = 6,
    ALLIANCE_OPT_DOWN_RANK = 7,
    ALLIANCE_OPT_CHANGE_RECRUIT = 8,
    ALLIANCE_OPT_KICK = 9,
    ALLIANCE_OPT_TRANSFER = 10,
    ALLIANCE_OPT_DISMISS = 12,
    ALLIANCE_OPT_LEAVE = 13,
    ALLIANCE_OPT_EXTRACT_GIFT = 16,
}
