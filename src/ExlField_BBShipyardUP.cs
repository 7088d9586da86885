/// <summary>
/// Column numbers of the battleship yard's upgrade table (Resources/Data/BBShipyardUP.txt, one
/// row a level): the level list's info values.
/// </summary>
public class ExlField_BBShipyardUP
{
    public static int Level;
    public static int Info_1;
    public static int Info_2;
    public static int Info_3;

    static ExlField_BBShipyardUP()
    {
        ExlData data = ExlDataMgr.BBShipyardUP;
        if (data != null)
        {
            data.GetFieldByName("Level", out Level);
            data.GetFieldByName("Info_1", out Info_1);
            data.GetFieldByName("Info_2", out Info_2);
            data.GetFieldByName("Info_3", out Info_3);
        }
    }
}
