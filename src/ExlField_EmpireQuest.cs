/// <summary>
/// Column numbers of the quest table (Resources/Data/EmpireQuest.txt): Sort orders the
/// quests to recommend, lowest first; the translation key of its description, its group, where
/// its guide leads (Referralguide: a building type, or the name of the object to point at) and
/// the light guide that shows the way (WeakGuideID, 0 none); what it asks for (EmpireQuestType with
/// its arguments Arg1..Arg3; for the pirate quests 1020 and 1026 Arg1 is the pirate level), its
/// icon, the translation key of its name, and its rewards (RewardGold, RewardEnergy, RewardOil,
/// RewardUranium, and RewardItem times Num; -1 none).
/// </summary>
public class ExlField_EmpireQuest
{
    public static int Sort;
    public static int EmpireQuestDescription;
    public static int EmpireQuestGroup;
    public static int Referralguide;
    public static int EmpireQuestID;
    public static int EmpireQuestType;
    public static int Arg1;
    public static int Arg2;
    public static int Arg3;
    public static int QuestIcon;
    public static int EmpireQuestName;
    public static int RewardGold;
    public static int RewardEnergy;
    public static int RewardOil;
    public static int RewardUranium;
    public static int RewardItem;
    public static int Num;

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
            data.GetFieldByName("EmpireQuestID", out EmpireQuestID);
            data.GetFieldByName("EmpireQuestType", out EmpireQuestType);
            data.GetFieldByName("Arg1", out Arg1);
            data.GetFieldByName("Arg2", out Arg2);
            data.GetFieldByName("Arg3", out Arg3);
            data.GetFieldByName("QuestIcon", out QuestIcon);
            data.GetFieldByName("EmpireQuestName", out EmpireQuestName);
            data.GetFieldByName("RewardGold", out RewardGold);
            data.GetFieldByName("RewardEnergy", out RewardEnergy);
            data.GetFieldByName("RewardOil", out RewardOil);
            data.GetFieldByName("RewardUranium", out RewardUranium);
            data.GetFieldByName("RewardItem", out RewardItem);
            data.GetFieldByName("Num", out Num);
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
