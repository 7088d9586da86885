/// <summary>
/// Settings and counters of the update download threads.
/// </summary>
public class UpdateGD_asy : Singleton<UpdateGD_asy>
{
    public string rootPath = BundleConfig.LOCAL_RESOURCE_PATH;
    public string textData_fileName = "textData.ab";
    public int MaxTaskNUM;
    public int MaxThreadNUM = 3;
    public int ThreadNUMnow;
}
