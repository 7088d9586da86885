/// <summary>
/// Column numbers of the pirate table (Resources/Data/PirateData.txt) and the pirate lookups.
/// A pirate's id is its faction number (0 up) * 21 + its level (1 to 21); a row holds its head
/// image, its carrier (a CVData id) and the carrier's level, and the translation key of its
/// faction's name on the world map.
/// </summary>
public class ExlField_PirateData
{
    public static int PirateHead;
    public static int CV_ID;
    public static int CV_LV;

    private static int WorldName;

    static ExlField_PirateData()
    {
        ExlData data = ExlDataMgr.PirateData;
        if (data != null)
        {
            data.GetFieldByName("PirateHead", out PirateHead);
            data.GetFieldByName("CV_ID", out CV_ID);
            data.GetFieldByName("CV_LV", out CV_LV);
            data.GetFieldByName("WorldName", out WorldName);
        }
    }

    /// <summary>
    /// The translated world-map name of a pirate's faction; an unknown id gives the id in
    /// brackets.
    /// </summary>
    public static string GetPirateWorldName(int id)
    {
        ExlData data = ExlDataMgr.PirateData;
        ExlRow row = data == null ? null : data.GetRowById(id);
        if (row == null)
        {
            return "[" + id + "]";
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(WorldName).ToString());
    }
}
