/// <summary>
/// Column numbers of the daily VIP point table (Resources/Data/VIPPt.txt): one row a VIP level
/// (VIP), the points a daily login gives at that level (BasePt) and what each day of the login
/// streak adds (ExtraAdd).
/// </summary>
public class ExlField_VIPPt
{
    public static int VIP;
    public static int BasePt;
    public static int ExtraAdd;

    static ExlField_VIPPt()
    {
        ExlData data = ExlDataMgr.VIPPt;
        if (data != null)
        {
            data.GetFieldByName("VIP", out VIP);
            data.GetFieldByName("BasePt", out BasePt);
            data.GetFieldByName("ExtraAdd", out ExtraAdd);
        }
    }
}
