/// <summary>
/// Column numbers of the instant cost table (Resources/Data/ItemInstantCost.txt) and the gold
/// cost of what is missing: one row a band of a cost type (CostTypes: time in seconds, silver,
/// stone, wood), the band reaching up to UpTo (-1 no limit) and costing Rate gold a unit.
/// </summary>
public class ExlField_ItemInstantCost
{
    private static int CostType;
    private static int UpTo;
    private static int Rate;

    static ExlField_ItemInstantCost()
    {
        ExlData data = ExlDataMgr.GetDataByName("ItemInstantCost");
        if (data != null)
        {
            data.GetFieldByName("CostType", out CostType);
            data.GetFieldByName("UpTo", out UpTo);
            data.GetFieldByName("Rate", out Rate);
        }
    }

    /// <summary>
    /// The gold that pays for an amount of a cost type: the amount times the rate of the first
    /// band (in table order) of that type that reaches the amount, rounded up; 0 for no amount.
    /// With a rate of 0.01 gold a second, 3,000 seconds cost 30 gold.
    /// </summary>
    public static int GetCostGold(CostTypes type, int amount)
    {
        ExlData data = ExlDataMgr.GetDataByName("ItemInstantCost");
        if (amount <= 0 || data == null)
        {
            return 0;
        }
        for (int i = 0; i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            int upTo = (int)row.GetRowField(UpTo);
            if ((int)row.GetRowField(CostType) == (int)type && (upTo == -1 || amount <= upTo))
            {
                return (int)System.Math.Ceiling(amount * System.Convert.ToDouble(row.GetRowField(Rate)));
            }
        }
        return 0;
    }
}
