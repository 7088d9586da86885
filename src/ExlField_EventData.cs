/// <summary>
/// Column numbers of the event stage table (Resources/Data/EventData.txt): one row a stage of an
/// event kind (Object) and type (EventType), for the days since the server opened (AreaStart) and
/// the power (PowerRange) it is for, each an inclusive "min,max" pair with -1 for no upper
/// limit.
/// </summary>
public class ExlField_EventData
{
    public static int Object;
    public static int EventType;
    public static int AreaStart;
    public static int PowerRange;

    static ExlField_EventData()
    {
        ExlData data = ExlDataMgr.EventData;
        if (data != null)
        {
            data.GetFieldByName("Object", out Object);
            data.GetFieldByName("EventType", out EventType);
            data.GetFieldByName("AreaStart", out AreaStart);
            data.GetFieldByName("PowerRange", out PowerRange);
        }
    }
}
