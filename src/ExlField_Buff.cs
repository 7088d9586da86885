/// <summary>
/// Column numbers of the boost table (Resources/Data/Buff.txt): one row a boost the player may
/// have running, its icon, title and tip (translation keys; a tip may hold {0}), the RoleBoosts
/// id it stands for (BoostsID), the item box of the items that give it (ItemBox, -1 for the
/// pirate-attack march, which no item gives) and whether the boost list shows it (IfShow).
/// </summary>
public class ExlField_Buff
{
    public static int ID;
    public static int IfShow;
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
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("IfShow", out IfShow);
            data.GetFieldByName("Icon", out Icon);
            data.GetFieldByName("Title", out Title);
            data.GetFieldByName("Tip", out Tip);
            data.GetFieldByName("BoostsID", out BoostsID);
            data.GetFieldByName("ItemBox", out ItemBox);
        }
    }

    /// <summary>
    /// The icon image path of a boost row id; empty for an unknown id.
    /// </summary>
    public static string GetIcon(int id)
    {
        ExlData data = ExlDataMgr.Buff;
        ExlRow row = data == null ? null : data.GetRowById(id);
        return row == null ? string.Empty : row.GetRowField(Icon).ToString();
    }

    /// <summary>
    /// The row of the pirate-attack march: the one whose ItemBox is -1, as no item box gives it.
    /// Null when the table has none.
    /// </summary>
    public static ExlRow GetRowByBoxId()
    {
        ExlData data = ExlDataMgr.Buff;
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if ((int)row.GetRowField(ItemBox) == -1)
            {
                return row;
            }
        }
        return null;
    }
}
