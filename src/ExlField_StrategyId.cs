/// <summary>
/// Column numbers of the help page table (Resources/Data/StrategyId.txt) and its lookups: one row a
/// help page (its strategy id), the window it explains (UIName) and the page's text.
/// </summary>
public class ExlField_StrategyId
{
    private static int UIName;
    private static int Text;

    static ExlField_StrategyId()
    {
        ExlData data = ExlDataMgr.GetDataByName("StrategyId");
        if (data != null)
        {
            data.GetFieldByName("UIName", out UIName);
            data.GetFieldByName("Text", out Text);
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

    /// <summary>
    /// The text of a help page; an unknown page gives its id in brackets.
    /// </summary>
    public static string GetStrategyText(int id)
    {
        ExlRow row = ExlDataMgr.GetDataByName("StrategyId").GetRowById(id);
        return row == null ? "[" + id + "]" : row.GetRowField(Text).ToString();
    }
}
