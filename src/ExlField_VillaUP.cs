/// <summary>
/// Column numbers of the villa's upgrade table (Resources/Data/VillaUP.txt, one row a level): how
/// many ships it trains at once and its text (a format with {0}).
/// </summary>
public class ExlField_VillaUP
{
    public static int TrainCapacity;
    public static int TrainCapacityText;

    static ExlField_VillaUP()
    {
        ExlData data = ExlDataMgr.GetDataByName("VillaUP");
        if (data != null)
        {
            data.GetFieldByName("TrainCapacity", out TrainCapacity);
            data.GetFieldByName("TrainCapacityText", out TrainCapacityText);
        }
    }
}
