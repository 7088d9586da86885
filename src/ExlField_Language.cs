/// <summary>
/// The language table (Resources/Data/Language.txt): one row a language the game offers, its
/// name (as Global.checkLanguage gives it) and the image of its flag (Res).
/// </summary>
public class ExlField_Language
{
    private static int LanguageName;
    private static int Res;

    static ExlField_Language()
    {
        ExlData data = ExlDataMgr.GetDataByName("Language");
        if (data != null)
        {
            data.GetFieldByName("LanguageName", out LanguageName);
            data.GetFieldByName("Res", out Res);
        }
    }

    /// <summary>
    /// The flag image path of a language; empty for a language the table lacks.
    /// </summary>
    public static string getResByLanguageName(string name)
    {
        ExlData data = ExlDataMgr.GetDataByName("Language");
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if (row.GetRowField(LanguageName).ToString() == name)
            {
                return row.GetRowField(Res).ToString();
            }
        }
        return string.Empty;
    }
}
