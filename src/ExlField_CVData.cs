/// <summary>
/// Column numbers of the carrier table (Resources/Data/CVData.txt) and the carrier lookups:
/// the name translation key, the quality (1 white to 5 gold), head and body images, the health
/// and the command at level 1 (CV_HP, Command) with what each further level adds (CV_HP_Up,
/// Command_Up), and up to three boosts of its own (SpecialBoostID_n a RoleBoosts id, -1 none,
/// SpecialBoostVal_n its value).
/// </summary>
public class ExlField_CVData
{
    public static int CVName;
    public static int CVQuality;
    public static int HeadRes;
    public static int BodyRes;

    private static int CV_HP;
    private static int CV_HP_Up;
    private static int Command;
    private static int Command_Up;
    private static int[] SpecialBoostID = new int[3];
    private static int[] SpecialBoostVal = new int[3];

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
            data.GetFieldByName("Command", out Command);
            data.GetFieldByName("Command_Up", out Command_Up);
            for (int i = 0; i < SpecialBoostID.Length; i++)
            {
                data.GetFieldByName("SpecialBoostID_" + (i + 1), out SpecialBoostID[i]);
                data.GetFieldByName("SpecialBoostVal_" + (i + 1), out SpecialBoostVal[i]);
            }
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

    /// <summary>
    /// The command of a carrier at a level (how many ships it leads): Command + Command_Up *
    /// (level - 1); 0 for an unknown id.
    /// </summary>
    public static int GetCommandRealValue(int id, int level)
    {
        ExlRow row = Row(id);
        if (row == null)
        {
            return 0;
        }
        return (int)row.GetRowField(Command) + (int)row.GetRowField(Command_Up) * (level - 1);
    }

    /// <summary>
    /// What a carrier's own boosts add to a boost (a RoleBoosts id); 0 when it has none of it.
    /// </summary>
    public static int GetAddBuffer(int id, int boostId)
    {
        ExlRow row = Row(id);
        int value = 0;
        for (int i = 0; row != null && i < SpecialBoostID.Length; i++)
        {
            if ((int)row.GetRowField(SpecialBoostID[i]) == boostId)
            {
                value += (int)row.GetRowField(SpecialBoostVal[i]);
            }
        }
        return value;
    }
}
