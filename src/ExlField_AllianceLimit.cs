/// <summary>
/// Column numbers of the alliance permission table (Resources/Data/AllianceLimit.txt): the
/// permission id, the translation keys of its name and of its button, and the icon name.
/// </summary>
public class ExlField_AllianceLimit
{
    public static int Limits;
    public static int LimitsName;
    public static int LimitsBtnName;
    public static int Res;

    static ExlField_AllianceLimit()
    {
        ExlData data = ExlDataMgr.GetDataByName("AllianceLimit");
        if (data != null)
        {
            data.GetFieldByName("Limits", out Limits);
            data.GetFieldByName("LimitsName", out LimitsName);
            data.GetFieldByName("LimitsBtnName", out LimitsBtnName);
            data.GetFieldByName("Res", out Res);
        }
    }
}
