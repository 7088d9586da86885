/// <summary>
/// Holds constant server names for version and plan-data downloads, the SDK, login and game entry.
/// </summary>
public class RUMServerName
{
    public const string DownLoadVersionName = "DownLoadVersionServer";
    public const string DownLoadPlanDataName = "DownLoadPlanDataServer";
    public const string FunplusSDKName = "FunplusSDKServer";
    public const string WarshipLoginName = "WarshipLoginServer";
    public const string WarshipEnterGameName = "WarshipEnterGameServer";
}
