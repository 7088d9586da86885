/// <summary>
/// Column numbers of the radar's upgrade table (Resources/Data/RadarUP.txt, one row a level):
/// the level list's info values.
/// </summary>
public class ExlField_RadarUP
{
    public static int Level;
    public static int Info_1;
    public static int Info_2;

    static ExlField_RadarUP()
    {
        ExlData data = ExlDataMgr.RadarUP;
        if (data != null)
        {
            data.GetFieldByName("Level", out Level);
            data.GetFieldByName("Info_1", out Info_1);
            data.GetFieldByName("Info_2", out Info_2);
        }
    }
}
