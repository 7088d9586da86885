/// <summary>
/// Column numbers of the destroyer yard's upgrade table (Resources/Data/DDShipyardUP.txt, one
/// row a level): the level list's info values.
/// </summary>
public class ExlField_DDShipyardUP
{
    public static int Level;
    public static int Info_1;
    public static int Info_2;
    public static int Info_3;

    static ExlField_DDShipyardUP()
    {
        ExlData data = ExlDataMgr.DDShipyardUP;
        if (data != null)
        {
            data.GetFieldByName("Level", out Level);
            data.GetFieldByName("Info_1", out Info_1);
            data.GetFieldByName("Info_2", out Info_2);
            data.GetFieldByName("Info_3", out Info_3);
        }
    }
}
