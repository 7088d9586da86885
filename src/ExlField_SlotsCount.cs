/// <summary>
/// Column numbers of the queue slot table (Resources/Data/SlotsCount.txt): for each queue
/// group 1 to 4, the ';'-separated queue types of its slots.
/// </summary>
public class ExlField_SlotsCount
{
    public static int GroupID;
    public static int SlotsNum;

    static ExlField_SlotsCount()
    {
        ExlData data = ExlDataMgr.SlotsCount;
        if (data != null)
        {
            data.GetFieldByName("GroupID", out GroupID);
            data.GetFieldByName("SlotsNum", out SlotsNum);
        }
    }
}
