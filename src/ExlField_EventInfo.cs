/// <summary>
/// Column numbers of the event description table (Resources/Data/EventInfo.txt) and the row
/// lookup: one row an event kind (Object) and event type, Name the translation key of its title,
/// Description that of its description, and the text ids of how to earn points (Information) and
/// of what the ranking gives (RankText).
/// </summary>
public class ExlField_EventInfo
{
    public static int Name;
    public static int Description;
    public static int Information;
    public static int RankText;

    private static int Object;
    private static int EventType;

    static ExlField_EventInfo()
    {
        ExlData data = ExlDataMgr.GetDataByName("EventInfo");
        if (data != null)
        {
            data.GetFieldByName("Name", out Name);
            data.GetFieldByName("Description", out Description);
            data.GetFieldByName("Information", out Information);
            data.GetFieldByName("RankText", out RankText);
            data.GetFieldByName("Object", out Object);
            data.GetFieldByName("EventType", out EventType);
        }
    }

    /// <summary>
    /// The row of an event kind and event type, or null when the table has none.
    /// </summary>
    public static ExlRow GetEventInfoLine(int objectType, int eventType)
    {
        ExlData data = ExlDataMgr.GetDataByName("EventInfo");
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if ((int)row.GetRowField(Object) == objectType && (int)row.GetRowField(EventType) == eventType)
            {
                return row;
            }
        }
        return null;
    }

    /// <summary>
    /// The translated name of an event of a kind (Object) and type; an unknown pair gives it in
    /// brackets.
    /// </summary>
    public static string GetEventTypeName(int objectType, int eventType)
    {
        ExlRow row = GetEventInfoLine(objectType, eventType);
        if (row == null)
        {
            return "[" + objectType + "," + eventType + "]";
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(Name).ToString());
    }
}
