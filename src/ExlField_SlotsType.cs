/// <summary>
/// The queue kind table (Resources/Data/SlotsType.txt): one row a queue kind (ID, a
/// QueueTimeType), its icon and background images, and the translation keys of what its entry
/// shows: the state (ShowType, e.g. "Marching") and the detail (ShowInfo, which may hold {0} and
/// {1}, e.g. the target's coordinates).
/// </summary>
public class ExlField_SlotsType
{
    private static int Icon;
    private static int Background;
    private static int ShowType;
    private static int ShowInfo;

    static ExlField_SlotsType()
    {
        ExlData data = ExlDataMgr.GetDataByName("SlotsType");
        if (data != null)
        {
            data.GetFieldByName("Icon", out Icon);
            data.GetFieldByName("Background", out Background);
            data.GetFieldByName("ShowType", out ShowType);
            data.GetFieldByName("ShowInfo", out ShowInfo);
        }
    }

    private static ExlRow Row(int type)
    {
        ExlData data = ExlDataMgr.GetDataByName("SlotsType");
        return data == null ? null : data.GetRowById(type);
    }

    /// <summary>
    /// The icon image path of a queue kind; empty for an unknown kind.
    /// </summary>
    public static string GetSlotsIcon(int type)
    {
        ExlRow row = Row(type);
        return row == null ? string.Empty : row.GetRowField(Icon).ToString();
    }

    /// <summary>
    /// The background image path of a queue kind; empty for an unknown kind.
    /// </summary>
    public static string GetBackground(int type)
    {
        ExlRow row = Row(type);
        return row == null ? string.Empty : row.GetRowField(Background).ToString();
    }

    /// <summary>
    /// The translated state text of a queue kind; an unknown kind gives it in brackets.
    /// </summary>
    public static string GetSlotsShowType(int type)
    {
        ExlRow row = Row(type);
        return row == null ? "[" + type + "]" : ExlDataMgr.GetTranslation(row.GetRowField(ShowType).ToString());
    }

    /// <summary>
    /// The translated detail text (a format) of a queue kind; an unknown kind gives it in
    /// brackets.
    /// </summary>
    public static string GetSlotsShowInfo(int type)
    {
        ExlRow row = Row(type);
        return row == null ? "[" + type + "]" : ExlDataMgr.GetTranslation(row.GetRowField(ShowInfo).ToString());
    }
}
