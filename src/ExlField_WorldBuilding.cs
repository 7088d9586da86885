/// <summary>
/// Column numbers of the world building table (Resources/Data/WorldBuilding.txt) and its lookups:
/// one row a building on the world map (its id), its type, the translation key of its name and its
/// image; pirate strongholds name the pirate kind they house (PirateKind, -1 for other buildings)
/// and the pirate levels they stand for (MinLv to MaxLv).
/// </summary>
public class ExlField_WorldBuilding
{
    public static int WorldBuildingType;
    private static int Name;
    private static int Res;
    private static int PirateKind;
    private static int MinLv;
    private static int MaxLv;

    static ExlField_WorldBuilding()
    {
        ExlData data = ExlDataMgr.GetDataByName("WorldBuilding");
        if (data != null)
        {
            data.GetFieldByName("WorldBuildingType", out WorldBuildingType);
            data.GetFieldByName("Name", out Name);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("PirateKind", out PirateKind);
            data.GetFieldByName("MinLv", out MinLv);
            data.GetFieldByName("MaxLv", out MaxLv);
        }
    }

    private static string Translated(ExlRow row, string missing)
    {
        return row == null ? missing : ExlDataMgr.GetTranslation(row.GetRowField(Name).ToString());
    }

    /// <summary>
    /// The translated name of a world building; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetBuildingNameById(int id)
    {
        ExlData data = ExlDataMgr.GetDataByName("WorldBuilding");
        return Translated(data == null ? null : data.GetRowById(id), "[" + id + "]");
    }

    /// <summary>
    /// The translated name of the first world building of a type; an unknown type gives it in
    /// brackets.
    /// </summary>
    public static string GetBuildingNameByType(int type)
    {
        ExlData data = ExlDataMgr.GetDataByName("WorldBuilding");
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if ((int)row.GetRowField(WorldBuildingType) == type)
            {
                return Translated(row, string.Empty);
            }
        }
        return "[" + type + "]";
    }

    /// <summary>
    /// The image of the stronghold of a pirate kind (0 on) at a pirate level; empty when there is
    /// none.
    /// </summary>
    public static string GetPirateRes(int level, int kind)
    {
        ExlData data = ExlDataMgr.GetDataByName("WorldBuilding");
        for (int i = 0; data != null && i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if ((int)row.GetRowField(PirateKind) == kind && (int)row.GetRowField(MinLv) <= level && level <= (int)row.GetRowField(MaxLv))
            {
                return row.GetRowField(Res).ToString();
            }
        }
        return string.Empty;
    }
}
