/// <summary>
/// Column numbers of the alliance gift level table (Resources/Data/AllianceGiftLv.txt) and its
/// lookups: one row a gift level, General the translation key of the level's title and Quality
/// the colour it is shown in (1 white to 5 gold).
/// </summary>
public class ExlField_AllianceGiftLv
{
    private static int General;
    private static int Quality;

    static ExlField_AllianceGiftLv()
    {
        ExlData data = ExlDataMgr.GetDataByName("AllianceGiftLv");
        if (data != null)
        {
            data.GetFieldByName("General", out General);
            data.GetFieldByName("Quality", out Quality);
        }
    }

    private static ExlRow Row(int level)
    {
        ExlData data = ExlDataMgr.GetDataByName("AllianceGiftLv");
        return data == null ? null : data.GetRowById(level);
    }

    /// <summary>
    /// The translated title of an alliance gift level; an unknown level gives it in brackets.
    /// </summary>
    public static string GetGiftGeneral(int level)
    {
        ExlRow row = Row(level);
        return row == null ? "[" + level + "]" : ExlDataMgr.GetTranslation(row.GetRowField(General).ToString());
    }

    /// <summary>
    /// The quality colour of an alliance gift level; 1 for an unknown level.
    /// </summary>
    public static int GetGiftGeneralQua(int level)
    {
        ExlRow row = Row(level);
        return row == null ? 1 : (int)row.GetRowField(Quality);
    }
}
