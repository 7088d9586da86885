/// <summary>
/// Column numbers of the beginner guide table (Resources/Data/Guide.txt) and its lookups: one row
/// a guide, what starts it (TouchType, a GuideTouchTypeEnum, with its argument TouchArg) and
/// whether it runs on entering the city (EnterCity 1).
/// </summary>
public class ExlField_Guide
{
    public static int TouchType;
    public static int EnterCity;

    private static int TouchArg;

    static ExlField_Guide()
    {
        ExlData data = ExlDataMgr.Guide;
        if (data != null)
        {
            data.GetFieldByName("TouchType", out TouchType);
            data.GetFieldByName("EnterCity", out EnterCity);
            data.GetFieldByName("TouchArg", out TouchArg);
        }
    }

    /// <summary>
    /// How many wounded ships start the hospital guide (the argument of the guide that a battle
    /// starts, TouchType BattleTip); 0 when there is no such guide.
    /// </summary>
    public static int GetWoundNum()
    {
        ExlData data = ExlDataMgr.Guide;
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if ((int)row.GetRowField(TouchType) == (int)GuideTouchTypeEnum.BattleTip)
            {
                return (int)row.GetRowField(TouchArg);
            }
        }
        return 0;
    }
}
