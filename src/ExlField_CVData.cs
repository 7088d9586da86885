/// <summary>
/// Column numbers of the carrier table (Resources/Data/CVData.txt) and the carrier lookups:
/// the name translation key, the quality (1 white to 5 gold), head and body images, and the
/// health at level 1 (CV_HP) with what each further level adds (CV_HP_Up).
/// </summary>
public class ExlField_CVData
{
    public static int CVName;
    public static int CVQuality;
    public static int HeadRes;
    public static int BodyRes;

    private static int CV_HP;
    private static int CV_HP_Up;

    static ExlField_CVData()
    {
        ExlData data = ExlDataMgr.CVData;
        if (data != null)
        {
            data.GetFieldByName("CVName", out CVName);
            data.GetFieldByName("CVQuality", out CVQuality);
            data.GetFieldByName("HeadRes", out HeadRes);
            data.GetFieldByName("BodyRes", out BodyRes);
            data.GetFieldByName("CV_HP", out CV_HP);
            data.GetFieldByName("CV_HP_Up", out CV_HP_Up);
        }
    }

    private static ExlRow Row(int id)
    {
        ExlData data = ExlDataMgr.CVData;
        return data == null ? null : data.GetRowById(id);
    }

    /// <summary>
    /// The translated name of a carrier; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetName(int id)
    {
        ExlRow row = Row(id);
        if (row == null)
        {
            return "[" + id + "]";
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(CVName).ToString());
    }

    /// <summary>
    /// The quality of a carrier; 0 for an unknown id.
    /// </summary>
    public static int GetQuality(int id)
    {
        ExlRow row = Row(id);
        return row == null ? 0 : (int)row.GetRowField(CVQuality);
    }

    /// <summary>
    /// The full health of a carrier at a level: CV_HP + CV_HP_Up * (level - 1), e.g. 1200 and 60
    /// give 1440 at level 5; 0 for an unknown id.
    /// </summary>
    public static int GetHpRealValue(int id, int level)
    {
        ExlRow row = Row(id);
        if (row == null)
        {
            return 0;
        }
        return (int)row.GetRowField(CV_HP) + (int)row.GetRowField(CV_HP_Up) * (level - 1);
    }
}
