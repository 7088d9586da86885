using System.Collections.Generic;

/// <summary>
/// The event point table (Resources/Data/PtData.txt): one row a way to earn points in an event
/// of a type (EventType), the translation key of the way (GetWay) and the points it gives (GetPt).
/// </summary>
public class ExlField_PtData
{
    public static int GetWay;
    public static int GetPt;

    private static int EventType;

    static ExlField_PtData()
    {
        ExlData data = ExlDataMgr.GetDataByName("PtData");
        if (data != null)
        {
            data.GetFieldByName("EventType", out EventType);
            data.GetFieldByName("GetWay", out GetWay);
            data.GetFieldByName("GetPt", out GetPt);
        }
    }

    /// <summary>
    /// The rows of an event type, in table order; empty when it has none.
    /// </summary>
    public static List<ExlRow> GetPtDataLines(int eventType)
    {
        List<ExlRow> lines = new List<ExlRow>();
        ExlData data = ExlDataMgr.GetDataByName("PtData");
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if ((int)row.GetRowField(EventType) == eventType)
            {
                lines.Add(row);
            }
        }
        return lines;
    }
}
