/// <summary>
/// Column numbers of the event table (Resources/Data/Event.txt): one row an event of a kind
/// (Object 1 personal, 2 alliance, 3 kingdom) and type, running from StartHour to OverHour of
/// the day, with the background image of its list entry (Res).
/// </summary>
public class ExlField_Event
{
    public static int ID;
    public static int Res;
    public static int Object;
    public static int EventType;
    public static int StartHour;
    public static int OverHour;

    static ExlField_Event()
    {
        ExlData data = ExlDataMgr.Event;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("Object", out Object);
            data.GetFieldByName("EventType", out EventType);
            data.GetFieldByName("StartHour", out StartHour);
            data.GetFieldByName("OverHour", out OverHour);
        }
    }
}
