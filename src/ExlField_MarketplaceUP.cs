/// <summary>
/// Column numbers of the marketplace's upgrade table (Resources/Data/MarketplaceUP.txt, one row a
/// level): how much it may send to help allies and its text (a format with {0}).
/// </summary>
public class ExlField_MarketplaceUP
{
    public static int ResourcesHelpCapacity;
    public static int ResourcesHelpCapacityText;

    static ExlField_MarketplaceUP()
    {
        ExlData data = ExlDataMgr.GetDataByName("MarketplaceUP");
        if (data != null)
        {
            data.GetFieldByName("ResourcesHelpCapacity", out ResourcesHelpCapacity);
            data.GetFieldByName("ResourcesHelpCapacityText", out ResourcesHelpCapacityText);
        }
    }
}
