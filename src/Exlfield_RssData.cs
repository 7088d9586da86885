/// <summary>
/// The resource point tip table (Resources/Data/RssData.txt): one row the tip (a translation key)
/// of the world-map resource points of a type (Type) from level MinLv to MaxLv.
/// </summary>
public class Exlfield_RssData
{
    private static int Type;
    private static int MinLv;
    private static int MaxLv;
    private static int Tips;

    static Exlfield_RssData()
    {
        ExlData data = ExlDataMgr.GetDataByName("RssData");
        if (data != null)
        {
            data.GetFieldByName("Type", out Type);
            data.GetFieldByName("MinLv", out MinLv);
            data.GetFieldByName("MaxLv", out MaxLv);
            data.GetFieldByName("Tips", out Tips);
        }
    }

    /// <summary>
    /// The translated tip of a resource point of a type and level; one the table lacks gives
    /// them in brackets.
    /// </summary>
    public static string GetTips(int type, int level)
    {
        ExlData data = ExlDataMgr.GetDataByName("RssData");
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if ((int)row.GetRowField(Type) == type && (int)row.GetRowField(MinLv) <= level && level <= (int)row.GetRowField(MaxLv))
            {
                return ExlDataMgr.GetTranslation(row.GetRowField(Tips).ToString());
            }
        }
        return "[" + type + "," + level + "]";
    }
}
