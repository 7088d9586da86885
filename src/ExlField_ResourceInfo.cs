/// <summary>
/// Column numbers of the world resource tile table (Resources/Data/RescouseInfo.txt): the
/// resource type and level, three description lines and the three materials it can give.
/// </summary>
public class ExlField_ResourceInfo
{
    public static int ResourceID;
    public static int ResourceLevel;
    public static int Describe_1;
    public static int Describe_2;
    public static int Describe_3;
    public static int MaterialID_1;
    public static int MaterialID_2;
    public static int MaterialID_3;

    static ExlField_ResourceInfo()
    {
        ExlData data = ExlDataMgr.RescouseInfo;
        if (data != null)
        {
            data.GetFieldByName("ResourceID", out ResourceID);
            data.GetFieldByName("ResourceLevel", out ResourceLevel);
            data.GetFieldByName("Describe_1", out Describe_1);
            data.GetFieldByName("Describe_2", out Describe_2);
            data.GetFieldByName("Describe_3", out Describe_3);
            data.GetFieldByName("MaterialID_1", out MaterialID_1);
            data.GetFieldByName("MaterialID_2", out MaterialID_2);
            data.GetFieldByName("MaterialID_3", out MaterialID_3);
        }
    }
}
