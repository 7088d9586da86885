/// <summary>
/// Column numbers of the alliance permission table (Resources/Data/AllianceLimit.txt): the
/// permission id, the translation keys of its name and of its button, the icon name, whether the
/// permission overview (show_1) and the member's own list (show_2) show it (1), and for each
/// rank (Rank_1 to Rank_5, 5 the leader) whether that rank has it (1).
/// </summary>
public class ExlField_AllianceLimit
{
    public static int Limits;
    public static int LimitsName;
    public static int LimitsBtnName;
    public static int Res;
    public static int show_1;
    public static int show_2;

    private static int Cost;

    static ExlField_AllianceLimit()
    {
        ExlData data = ExlDataMgr.GetDataByName("AllianceLimit");
        if (data != null)
        {
            data.GetFieldByName("show_1", out show_1);
            data.GetFieldByName("show_2", out show_2);
            data.GetFieldByName("Limits", out Limits);
            data.GetFieldByName("LimitsName", out LimitsName);
            data.GetFieldByName("LimitsBtnName", out LimitsBtnName);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("Cost", out Cost);
        }
    }

    /// <summary>
    /// Whether a member of an alliance rank (1 to 5, 5 the leader) has a permission (a row id):
    /// the row's Rank_rank column, 1 yes and 0 no; -1 for an unknown permission or rank.
    /// </summary>
    public static int GetAllianceLimitRank(int limit, int rank)
    {
        ExlData data = ExlDataMgr.AllianceLimit;
        ExlRow row = data == null ? null : data.GetRowById(limit);
        int column;
        if (row == null || !data.GetFieldByName("Rank_" + rank, out column))
        {
            return -1;
        }
        return (int)row.GetRowField(column);
    }

    /// <summary>
    /// The gold an alliance action costs (Cost: 0 free; 18 moves an alliance building); 0 for an
    /// unknown limit.
    /// </summary>
    public static int GetAllianceBuildingCost(int limit)
    {
        ExlData data = ExlDataMgr.AllianceLimit;
        ExlRow row = data == null ? null : data.GetRowById(limit);
        return row == null ? 0 : (int)row.GetRowField(Cost);
    }
}
