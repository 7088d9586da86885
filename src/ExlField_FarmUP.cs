/// <summary>
/// Column numbers of the resource buildings' upgrade table (Resources/Data/FarmUP.txt, one row a
/// level): the income an hour and its text (a format with {0}).
/// </summary>
public class ExlField_FarmUP
{
    public static int HourlyIncome;
    public static int HourlyIncomeText;

    static ExlField_FarmUP()
    {
        ExlData data = ExlDataMgr.GetDataByName("FarmUP");
        if (data != null)
        {
            data.GetFieldByName("HourlyIncome", out HourlyIncome);
            data.GetFieldByName("HourlyIncomeText", out HourlyIncomeText);
        }
    }
}
