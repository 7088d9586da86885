/// <summary>
/// Column numbers of the dock's upgrade table (Resources/Data/DockUP.txt, one row a level): the
/// level list's info values (Info_2 a fraction shown as a percentage) and the boosts of a level
/// (Boosts_n a RoleBoosts id, Num_n its total at that level; boost 55 the number of formations).
/// </summary>
public class ExlField_DockUP
{
    public static int Level;
    public static int Info_1;
    public static int Info_2;
    public static int Info_3;
    public static int Boosts_1;
    public static int Boosts_2;
    public static int Boosts_3;
    public static int Num_1;
    public static int Num_2;
    public static int Num_3;

    static ExlField_DockUP()
    {
        ExlData data = ExlDataMgr.DockUP;
        if (data != null)
        {
            data.GetFieldByName("Level", out Level);
            data.GetFieldByName("Info_1", out Info_1);
            data.GetFieldByName("Info_2", out Info_2);
            data.GetFieldByName("Info_3", out Info_3);
            data.GetFieldByName("Boosts_1", out Boosts_1);
            data.GetFieldByName("Boosts_2", out Boosts_2);
            data.GetFieldByName("Boosts_3", out Boosts_3);
            data.GetFieldByName("BoostsNum_1", out Num_1);
            data.GetFieldByName("BoostsNum_2", out Num_2);
            data.GetFieldByName("BoostsNum_3", out Num_3);
        }
    }
}
