/// <summary>
/// State of the version check and of the update download.
/// </summary>
public class CheckVersionMgr
{
    public bool IsHotUpdate;
    public int DownLoadNum;
    public string LanguageDir = string.Empty;

    /// <summary>
    /// Where update files are downloaded from.
    /// </summary>
    public string GetDownUrl()
    {
        return GameIpConfig.DownLoadUrl;
    }
}
