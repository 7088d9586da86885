/// <summary>
/// Column numbers of the item box table (Resources/Data/ItemBox.txt) and the name lookup: one row
/// a box of items a window lists (where an item comes from, what a chest holds), BoxName its
/// translation key, TypeOrID the comma-separated item ids it lists and BoxRule how they are
/// listed (0 all, 1 only those the player has).
/// </summary>
public class ExlField_ItemBox
{
    public static int TypeOrID;
    public static int BoxRule;

    private static int BoxName;

    static ExlField_ItemBox()
    {
        ExlData data = ExlDataMgr.ItemBox;
        if (data != null)
        {
            data.GetFieldByName("TypeOrID", out TypeOrID);
            data.GetFieldByName("BoxRule", out BoxRule);
            data.GetFieldByName("BoxName", out BoxName);
        }
    }

    /// <summary>
    /// The translated name of an item box; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetItemBoxName(int id)
    {
        ExlData data = ExlDataMgr.ItemBox;
        ExlRow row = data == null ? null : data.GetRowById(id);
        if (row == null)
        {
            return "[" + id + "]";
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(BoxName).ToString());
    }
}
