/// <summary>
/// Column numbers of the help page table (Resources/Data/StrategyId.txt) and its lookup: one row a
/// help page (its strategy id) and the window it explains (UIName).
/// </summary>
public class ExlField_StrategyId
{
    private static int UIName;

    static ExlField_StrategyId()
    {
        ExlData data = ExlDataMgr.GetDataByName("StrategyId");
        if (data != null)
        {
            data.GetFieldByName("UIName", out UIName);
        }
    }

    /// <summary>
    /// The help page of a window; 0 (no help) for a window without one.
    /// </summary>
    public static int GetUIToStrategyId(string uiName)
    {
        ExlData data = ExlDataMgr.GetDataByName("StrategyId");
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if (row.GetRowField(UIName).ToString() == uiName)
            {
                return (int)row.GetRowField(0);
            }
        }
        return 0;
    }
}
