/// <summary>
/// Column numbers of the base's upgrade table (Resources/Data/BaseUP.txt, one row a level): the
/// level list's info values and the march capacity with its text (a format with {0}).
/// </summary>
public class ExlField_BaseUP
{
    public static int Level;
    public static int Info_1;
    public static int Info_2;
    public static int Info_3;
    public static int MarchCapacity;
    public static int MarchCapacityText;

    static ExlField_BaseUP()
    {
        ExlData data = ExlDataMgr.BaseUP;
        if (data != null)
        {
            data.GetFieldByName("Level", out Level);
            data.GetFieldByName("Info_1", out Info_1);
            data.GetFieldByName("Info_2", out Info_2);
            data.GetFieldByName("Info_3", out Info_3);
            data.GetFieldByName("MarchCapacity", out MarchCapacity);
            data.GetFieldByName("MarchCapacityText", out MarchCapacityText);
        }
    }
}
