/// <summary>
/// The random pirate settings (Resources/Data/PirateRnd.txt, the row with id 1): the lowest and
/// highest level of the pirates that roam the world, and the level of the pirate fleets that
/// attack players.
/// </summary>
public class ExlField_PirateRnd
{
    private static int MinLevel;
    private static int MaxLevel;
    private static int AttackLevel;

    static ExlField_PirateRnd()
    {
        ExlData data = ExlDataMgr.GetDataByName("PirateRnd");
        if (data != null)
        {
            data.GetFieldByName("MinLevel", out MinLevel);
            data.GetFieldByName("MaxLevel", out MaxLevel);
            data.GetFieldByName("AttackLevel", out AttackLevel);
        }
    }

    /// <summary>
    /// A value of the settings row; 0 when there is none.
    /// </summary>
    private static int Setting(int column)
    {
        ExlData data = ExlDataMgr.GetDataByName("PirateRnd");
        ExlRow row = data == null ? null : data.GetRowById(1);
        return row == null ? 0 : (int)row.GetRowField(column);
    }

    public static int GetMinLevel()
    {
        return Setting(MinLevel);
    }

    public static int GetMaxLevel()
    {
        return Setting(MaxLevel);
    }

    public static int GetAttackLevel()
    {
        return Setting(AttackLevel);
    }
}
