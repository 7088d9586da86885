/// <summary>
/// Column numbers of the alliance tower boost table (Resources/Data/AllianceBuff.txt): the
/// name and description translation keys and the icon path.
/// </summary>
public class ExlField_AllianceBuff
{
    public static int AllianceBuffName;
    public static int BoostsDes;
    public static int Res;

    static ExlField_AllianceBuff()
    {
        ExlData data = ExlDataMgr.GetDataByName("AllianceBuff");
        if (data != null)
        {
            data.GetFieldByName("AllianceBuffName", out AllianceBuffName);
            data.GetFieldByName("BoostsDes", out BoostsDes);
            data.GetFieldByName("Res", out Res);
        }
    }
}
