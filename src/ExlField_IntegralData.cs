/// <summary>
/// Column numbers of the wonder point table (Resources/Data/IntegralData.txt): a way to earn
/// points (translation key) and the points it gives.
/// </summary>
public class ExlField_IntegralData
{
    public static int ID;
    public static int GetWay;
    public static int GetPt;

    static ExlField_IntegralData()
    {
        ExlData data = ExlDataMgr.IntegralData;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("GetWay", out GetWay);
            data.GetFieldByName("GetPt", out GetPt);
        }
    }
}
