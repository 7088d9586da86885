/// <summary>
/// Column numbers of the "more" menu table (Resources/Data/More.txt): one row a tile of the menu,
/// its function (ID), the translation key of its name, its icon (0: the flag of the current
/// language), when it shows (ShowType: 1 always, else only where the menu asks for that type)
/// and its place (Sort, lowest first).
/// </summary>
public class ExlField_More
{
    public static int ID;
    public static int Name;
    public static int Icon;
    public static int ShowType;
    public static int Sort;

    static ExlField_More()
    {
        ExlData data = ExlDataMgr.More;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Name", out Name);
            data.GetFieldByName("Icon", out Icon);
            data.GetFieldByName("ShowType", out ShowType);
            data.GetFieldByName("Sort", out Sort);
        }
    }
}
