using System.Collections.Generic;

/// <summary>
/// The player's quests (Game.QuestMgr).
/// </summary>
public class QuestMgr
{
    /// <summary>
    /// Categories of the empire quests.
    /// </summary>
    public const int CategoryCount = 5;

    /// <summary>
    /// Ids of the empire quests, from the EmpireQuest table.
    /// </summary>
    public List<int> EmpireQuestList = new List<int>();

    /// <summary>
    /// The unfinished empire quests of each category (0-4), the next to do first.
    /// </summary>
    public List<EmpireQuest>[] EmpireQuestUnfinished = NewCategories();

    /// <summary>
    /// Ids of the quests that the player finished.
    /// </summary>
    public List<int> FinishedQuestList = new List<int>();

    public void Clear()
    {
        EmpireQuestList.Clear();
        EmpireQuestUnfinished = NewCategories();
        FinishedQuestList.Clear();
    }

    public void InitEmpireQuestList()
    {
        ExlData table = ExlDataMgr.GetDataByName("EmpireQuest");
        for (int i = 0; table != null && i < table.GetRowCount(); i++)
        {
            EmpireQuestList.Add((int)table.GetRowByIndex(i).GetRowField(0));
        }
    }

    public bool IfFinishQuestById(int questId)
    {
        return FinishedQuestList.Contains(questId);
    }

    /// <summary>
    /// The pirate search opens once the quest named by GameConfig row 109's Arg2 is finished.
    /// </summary>
    public bool IfUnlockFindPirateBtn()
    {
        return IfFinishQuestById(int.Parse(ExlField_GameConfig.GetArg2(109).ToString()));
    }

    /// <summary>
    /// The quest to recommend: of the next quest of each category, the one with the smallest Sort
    /// (EmpireQuest table); 0 when no quest is left.
    /// </summary>
    public int GetRecommonedQuestId()
    {
        int best = 0;
        int bestSort = int.MaxValue;
        foreach (List<EmpireQuest> category in EmpireQuestUnfinished)
        {
            if (category.Count == 0)
            {
                continue;
            }
            ExlRow row = ExlDataMgr.EmpireQuest.GetRowById(category[0].id);
            if (row == null)
            {
                continue;
            }
            int sort = (int)row.GetRowField(ExlField_EmpireQuest.Sort);
            if (sort < bestSort)
            {
                bestSort = sort;
                best = category[0].id;
            }
        }
        return best;
    }

    private static List<EmpireQuest>[] NewCategories()
    {
        List<EmpireQuest>[] categories = new List<EmpireQuest>[CategoryCount];
        for (int i = 0; i < CategoryCount; i++)
        {
            categories[i] = new List<EmpireQuest>();
        }
        return categories;
    }
}
