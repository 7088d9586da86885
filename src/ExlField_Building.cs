/// <summary>
/// Column numbers of the building table (Resources/Data/Building.txt), one row a building type
/// (BuildingType): the name translation key, the icon, how many the city may build, the text ids
/// of its tips and description, the name of its upgrade table (Upgrade, one row a level), the
/// prefab of its model, up to three info lines for the upgrade window (InfoIf_n 1 a boost of the
/// upgrade table's Boosts_n, 0 the title translation key InfoTitle_n with the level's Info_n, "0"
/// no title; Res_n their icons), its sounds and the effect ids shown when it is unlocked or
/// clicked.
/// </summary>
public class ExlField_Building
{
    public static int BuildingName;
    public static int BuildingID;
    public static int BuildingIcon;
    public static int BuildingNum;
    public static int BuildingTip;
    public static int Description;
    public static int Tip;
    public static int Upgrade;
    public static int Prefabs;
    public static int Res_1;
    public static int Res_2;
    public static int Res_3;
    public static int InfoIf_1;
    public static int InfoIf_2;
    public static int InfoIf_3;
    public static int InfoTitle_1;
    public static int InfoTitle_2;
    public static int InfoTitle_3;
    public static int ClickMusic;
    public static int LevelMusic;
    public static int music;

    private static int UnlockEffectID;
    private static int ClickEffectID;

    static ExlField_Building()
    {
        ExlData data = ExlDataMgr.Building;
        if (data != null)
        {
            data.GetFieldByName("BuildingID", out BuildingID);
            data.GetFieldByName("BuildingIcon", out BuildingIcon);
            data.GetFieldByName("BuildingNum", out BuildingNum);
            data.GetFieldByName("BuildingTip", out BuildingTip);
            data.GetFieldByName("Description", out Description);
            data.GetFieldByName("Tip", out Tip);
            data.GetFieldByName("Upgrade", out Upgrade);
            data.GetFieldByName("Prefabs", out Prefabs);
            data.GetFieldByName("Res_1", out Res_1);
            data.GetFieldByName("Res_2", out Res_2);
            data.GetFieldByName("Res_3", out Res_3);
            data.GetFieldByName("InfoIf_1", out InfoIf_1);
            data.GetFieldByName("InfoIf_2", out InfoIf_2);
            data.GetFieldByName("InfoIf_3", out InfoIf_3);
            data.GetFieldByName("InfoTitle_1", out InfoTitle_1);
            data.GetFieldByName("InfoTitle_2", out InfoTitle_2);
            data.GetFieldByName("InfoTitle_3", out InfoTitle_3);
            data.GetFieldByName("ClickMusic", out ClickMusic);
            data.GetFieldByName("LevelMusic", out LevelMusic);
            data.GetFieldByName("music", out music);
            data.GetFieldByName("UnlockEffectID", out UnlockEffectID);
            data.GetFieldByName("ClickEffectID", out ClickEffectID);
            data.GetFieldByName("BuildingName", out BuildingName);
        }
    }

    private static ExlRow Row(int type)
    {
        ExlData data = ExlDataMgr.Building;
        return data == null ? null : data.GetRowById(type);
    }

    /// <summary>
    /// The translated name of a building type; an unknown type gives the type in brackets.
    /// </summary>
    public static string GetBuildingName(int type)
    {
        ExlRow row = Row(type);
        if (row == null)
        {
            return "[" + type + "]";
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(BuildingName).ToString());
    }

    /// <summary>
    /// The icon image path of a building type; empty for an unknown type.
    /// </summary>
    public static string GetBuildingIcon(int type)
    {
        ExlRow row = Row(type);
        return row == null ? string.Empty : row.GetRowField(BuildingIcon).ToString();
    }

    /// <summary>
    /// The text id of a building type's description; 0 for an unknown type.
    /// </summary>
    public static int GetBuildingDescription(int type)
    {
        ExlRow row = Row(type);
        return row == null ? 0 : (int)row.GetRowField(Description);
    }

    /// <summary>
    /// The translated title of the first info column of a building's level list; "0" when it has
    /// none (or the type is unknown).
    /// </summary>
    public static string GetInfoTitle1(int type)
    {
        return InfoTitle(type, InfoTitle_1);
    }

    public static string GetInfoTitle2(int type)
    {
        return InfoTitle(type, InfoTitle_2);
    }

    public static string GetInfoTitle3(int type)
    {
        return InfoTitle(type, InfoTitle_3);
    }

    private static string InfoTitle(int type, int column)
    {
        ExlRow row = Row(type);
        return row == null ? "0" : ExlDataMgr.GetTranslation(row.GetRowField(column).ToString());
    }

    /// <summary>
    /// The effect shown on a building when it is unlocked; 0 for an unknown type.
    /// </summary>
    public static int GetBuildingUnlockEffectId(int type)
    {
        ExlRow row = Row(type);
        return row == null ? 0 : (int)row.GetRowField(UnlockEffectID);
    }

    /// <summary>
    /// The effect shown on a building when it is clicked; 0 for an unknown type.
    /// </summary>
    public static int GetClickEffectId(int type)
    {
        ExlRow row = Row(type);
        return row == null ? 0 : (int)row.GetRowField(ClickEffectID);
    }
}
