/// <summary>
/// Column numbers of the daily quest name table (Resources/Data/QuestArg.txt): one row a quest
/// name id (the nameId a daily or alliance quest carries) and its translation key (Name).
/// </summary>
public class ExlField_DailyQuestArg
{
    public static int Name;

    static ExlField_DailyQuestArg()
    {
        ExlData data = ExlDataMgr.QuestArg;
        if (data != null)
        {
            data.GetFieldByName("Name", out Name);
        }
    }
}
