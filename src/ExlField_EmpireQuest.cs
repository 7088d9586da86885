/// <summary>
/// Column numbers of the quest table (Resources/Data/EmpireQuest.txt): Sort orders the
/// quests to recommend, lowest first.
/// </summary>
public class ExlField_EmpireQuest
{
    public static int Sort;

    static ExlField_EmpireQuest()
    {
        ExlData data = ExlDataMgr.EmpireQuest;
        if (data != null)
        {
            data.GetFieldByName("Sort", out Sort);
        }
    }
}
