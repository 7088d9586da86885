/// <summary>
/// Column numbers of the daily quest quality table (Resources/Data/QuestType.txt): one row a
/// quality id (the quality a daily or alliance quest carries) and the colour grade it shows in
/// (QuestType: 1 white, 2 green, 3 blue, 4 purple, 5 yellow).
/// </summary>
public class ExlField_DailyQuestType
{
    public static int QuestType;

    static ExlField_DailyQuestType()
    {
        ExlData data = ExlDataMgr.QuestType;
        if (data != null)
        {
            data.GetFieldByName("QuestType", out QuestType);
        }
    }
}
