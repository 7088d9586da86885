/// <summary>
/// Column numbers of the boost table (Resources/Data/Buff.txt): one row a boost the player may
/// have running, its icon, title and tip (translation keys; a tip may hold {0}), the RoleBoosts
/// id it stands for (BoostsID) and the item box of the items that give it (ItemBox).
/// </summary>
public class ExlField_Buff
{
    public static int Icon;
    public static int Title;
    public static int Tip;
    public static int BoostsID;
    public static int ItemBox;

    static ExlField_Buff()
    {
        ExlData data = ExlDataMgr.GetDataByName("Buff");
        if (data != null)
        {
            data.GetFieldByName("Icon", out Icon);
            data.GetFieldByName("Title", out Title);
            data.GetFieldByName("Tip", out Tip);
            data.GetFieldByName("BoostsID", out BoostsID);
            data.GetFieldByName("ItemBox", out ItemBox);
        }
    }
}
