/// <summary>
/// The operation of an alliance request (C2SAllianceOperate.opt_type). In the global namespace
/// because the files that use it name it both with `using net_pb` and without.
/// </summary>
public enum PBAllianceOptType
{
    ALLIANCE_OPT_INVITE = 3,
    ALLIANCEOPT_REJECT = 5,
    ALLIANCE_OPT_EXTRACT_GIFT = 16,
}
