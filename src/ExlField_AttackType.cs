/// <summary>
/// Column numbers of the plane attack pattern table (Resources/Data/AttackType.txt): one row a
/// pattern, Info the translation key of its description, Enemy_Eff and Friend_Eff the grid cells
/// it hits among the enemy's and own ships (comma-separated, "-1" none) and Enemy_Show and
/// Friend_Show where those cells are drawn ("col,row" entries separated by ';').
/// </summary>
public class ExlField_AttackType
{
    public static int Info;
    public static int Enemy_Eff;
    public static int Enemy_Show;
    public static int Friend_Eff;
    public static int Friend_Show;

    static ExlField_AttackType()
    {
        ExlData data = ExlDataMgr.AttackType;
        if (data != null)
        {
            data.GetFieldByName("Info", out Info);
            data.GetFieldByName("Enemy_Eff", out Enemy_Eff);
            data.GetFieldByName("Enemy_Show", out Enemy_Show);
            data.GetFieldByName("Friend_Eff", out Friend_Eff);
            data.GetFieldByName("Friend_Show", out Friend_Show);
        }
    }
}
