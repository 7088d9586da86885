/// <summary>
/// 1 loads data tables and resources from the build itself, so no hot update runs before login.
/// </summary>
public class GameDataLoaderConfig
{
    public static int DataLoaderFlag = 1;
    public static int ResLoaderFlag = 1;
}
