/// <summary>
/// Column numbers of the quest table (Resources/Data/EmpireQuest.txt): Sort orders the
/// quests to recommend, lowest first; the translation key of its description, its group, where
/// its guide leads (Referralguide: a building type, or the name of the object to point at) and
/// the light guide that shows the way (WeakGuideID, 0 none).
/// </summary>
public class ExlField_EmpireQuest
{
    public static int Sort;
    public static int EmpireQuestDescription;
    public static int EmpireQuestGroup;
    public static int Referralguide;

    private static int WeakGuideID;

    static ExlField_EmpireQuest()
    {
        ExlData data = ExlDataMgr.EmpireQuest;
        if (data != null)
        {
            data.GetFieldByName("EmpireQuestDescription", out EmpireQuestDescription);
            data.GetFieldByName("EmpireQuestGroup", out EmpireQuestGroup);
            data.GetFieldByName("Referralguide", out Referralguide);
            data.GetFieldByName("WeakGuideID", out WeakGuideID);
            data.GetFieldByName("Sort", out Sort);
        }
    }

    /// <summary>
    /// The light guide (a WeakGuide id) that points at what a quest asks for; 0 for a quest
    /// without one or an unknown id.
    /// </summary>
    public static int GetWeakGuideID(int questId)
    {
        ExlData data = ExlDataMgr.EmpireQuest;
        ExlRow row = data == null ? null : data.GetRowById(questId);
        return row == null ? 0 : (int)row.GetRowField(WeakGuideID);
    }
}
