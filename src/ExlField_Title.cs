/// <summary>
/// Column numbers of the title table (Resources/Data/Title.txt) and its lookups: one row a title a
/// player may hold (TitleID), the translation keys of its name and of what it gives, and its
/// badge image (Res), and its place among the titles a wonder gives (Array).
/// </summary>
public class ExlField_Title
{
    public static int TitleID;
    public static int Res;
    public static int TitleName;
    public static int TitleInfo;
    public static int Array;

    static ExlField_Title()
    {
        ExlData data = ExlDataMgr.Title;
        if (data != null)
        {
            data.GetFieldByName("TitleID", out TitleID);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("TitleName", out TitleName);
            data.GetFieldByName("TitleInfo", out TitleInfo);
            data.GetFieldByName("Array", out Array);
        }
    }

    private static ExlRow Row(int id)
    {
        ExlData data = ExlDataMgr.Title;
        return data == null ? null : data.GetRowById(id);
    }

    /// <summary>
    /// The translated name of a title; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetTitleName(int id)
    {
        ExlRow row = Row(id);
        return row == null ? "[" + id + "]" : ExlDataMgr.GetTranslation(row.GetRowField(TitleName).ToString());
    }

    /// <summary>
    /// The translated text of what a title gives; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetTitleInfo(int id)
    {
        ExlRow row = Row(id);
        return row == null ? "[" + id + "]" : ExlDataMgr.GetTranslation(row.GetRowField(TitleInfo).ToString());
    }

    /// <summary>
    /// The badge image path of a title; empty for an unknown id.
    /// </summary>
    public static string GetRes(int id)
    {
        ExlRow row = Row(id);
        return row == null ? string.Empty : row.GetRowField(Res).ToString();
    }
}
