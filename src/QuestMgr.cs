using System.Collections.Generic;
using net_pb;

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
    /// The empire quests that are finished and whose reward waits to be collected (state
    /// Finished); the quest list shows them first in their category.
    /// </summary>
    public List<EmpireQuest> EmpireQuestFinished = new List<EmpireQuest>();

    /// <summary>
    /// Ids of the quests that the player finished.
    /// </summary>
    public List<int> FinishedQuestList = new List<int>();

    /// <summary>
    /// The quest type (EmpireQuestType) of building or upgrading a building: Arg1 the building
    /// type, Arg2 the level.
    /// </summary>
    public const int BuildingQuestType = 1001;

    /// <summary>
    /// The player's daily (type 2) and alliance (type 4) quests as the server sent them, one a
    /// type and id.
    /// </summary>
    public static List<S2CDailyMissionInfo> DailyQuestList = new List<S2CDailyMissionInfo>();

    public void Clear()
    {
        EmpireQuestList.Clear();
        EmpireQuestUnfinished = NewCategories();
        EmpireQuestFinished.Clear();
        FinishedQuestList.Clear();
        DailyQuestList.Clear();
    }

    /// <summary>
    /// Takes a daily or alliance quest that came or changed (same type and id replaced).
    /// </summary>
    public static void UpdateDailyQuest(S2CDailyMissionInfo quest)
    {
        DailyQuestList.RemoveAll(q => q.type == quest.type && q.id == quest.id);
        DailyQuestList.Add(quest);
    }

    /// <summary>
    /// True while a quest of the type (2 daily, 4 alliance) runs (state 1); only one of a type
    /// may run at once.
    /// </summary>
    public static bool IsQuestDoingByType(int type)
    {
        foreach (S2CDailyMissionInfo quest in DailyQuestList)
        {
            if (quest.type == type && quest.state == 1)
            {
                return true;
            }
        }
        return false;
    }

    public void InitEmpireQuestList()
    {
        ExlData table = ExlDataMgr.GetDataByName("EmpireQuest");
        for (int i = 0; table != null && i < table.GetRowCount(); i++)
        {
            EmpireQuestList.Add((int)table.GetRowByIndex(i).GetRowField(0));
        }
    }

    /// <summary>
    /// Takes the empire quests as the server sent them (key the quest id, value 0 to do, 1
    /// finished with its reward waiting, 2 collected): each category (EmpireQuestGroup 1-5) gets
    /// its quests to do in Sort order, the finished ones wait in EmpireQuestFinished and the
    /// collected ones go to FinishedQuestList.
    /// </summary>
    public void InitEmpireQuests(List<PBIntKeyValue> quests)
    {
        EmpireQuestUnfinished = NewCategories();
        EmpireQuestFinished.Clear();
        FinishedQuestList.Clear();
        ExlData table = ExlDataMgr.EmpireQuest;
        List<ExlRow> rows = new List<ExlRow>();
        Dictionary<int, int> states = new Dictionary<int, int>();
        foreach (PBIntKeyValue quest in quests)
        {
            ExlRow row = table == null ? null : table.GetRowById(quest.key);
            if (row == null)
            {
                continue;
            }
            states[quest.key] = quest.value;
            rows.Add(row);
        }
        rows.Sort((a, b) => ((int)a.GetRowField(ExlField_EmpireQuest.Sort)).CompareTo((int)b.GetRowField(ExlField_EmpireQuest.Sort)));
        foreach (ExlRow row in rows)
        {
            EmpireQuest quest = new EmpireQuest();
            quest.id = (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestID);
            int state = states[quest.id];
            if (state == 2)
            {
                FinishedQuestList.Add(quest.id);
            }
            else if (state == 1)
            {
                quest.state = EmpireQuestState.Finished;
                EmpireQuestFinished.Add(quest);
            }
            else
            {
                int group = (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) - 1;
                if (group >= 0 && group < CategoryCount)
                {
                    quest.state = EmpireQuestState.Common;
                    EmpireQuestUnfinished[group].Add(quest);
                }
            }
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

    /// <summary>
    /// The building quest to recommend when a build queue is idle: of the unfinished quests of
    /// BuildingQuestType, the one with the smallest Sort (EmpireQuest table); 0 when none is left.
    /// </summary>
    public int GetBuildingRecommonedQuestId()
    {
        ExlData table = ExlDataMgr.EmpireQuest;
        int best = 0;
        int bestSort = int.MaxValue;
        foreach (List<EmpireQuest> category in EmpireQuestUnfinished)
        {
            foreach (EmpireQuest quest in category)
            {
                ExlRow row = table == null ? null : table.GetRowById(quest.id);
                if (row == null || (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestType) != BuildingQuestType)
                {
                    continue;
                }
                int sort = (int)row.GetRowField(ExlField_EmpireQuest.Sort);
                if (sort < bestSort)
                {
                    bestSort = sort;
                    best = quest.id;
                }
            }
        }
        return best;
    }

    /// <summary>
    /// The icon of the quest's category as EmpireQuestListMgr.GetQuestIcon numbers them (the
    /// EmpireQuestGroup plus 1: group 1 gives 2, the building icon); -1 for an unknown quest.
    /// </summary>
    public int GetEmpireQuestType(int questId)
    {
        ExlData table = ExlDataMgr.EmpireQuest;
        ExlRow row = table == null ? null : table.GetRowById(questId);
        if (row == null)
        {
            return -1;
        }
        return (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) + 1;
    }

    /// <summary>
    /// Shows how far the quest (its EmpireQuestType and Arg1..Arg3) has come: "have/need" on the
    /// label and have/need on the slider. A building quest counts the level of the highest
    /// building of type Arg1 against Arg2; for other types the client knows no count, so it shows
    /// 0 until the quest is finished (need: Arg2, or Arg1 when Arg2 is 0). A finished quest shows
    /// full.
    /// </summary>
    public void GetQuestProgress(int type, string arg1, int arg2, int arg3, UILabel label, UISlider slider, bool finished)
    {
        int parsedArg1;
        int.TryParse(arg1, out parsedArg1);
        int have = 0;
        int need;
        if (type == BuildingQuestType)
        {
            need = arg2;
            if (Game.CityMgr != null)
            {
                have = Game.CityMgr.BuildLevel((BuildingType)parsedArg1);
            }
        }
        else
        {
            need = arg2 > 0 ? arg2 : parsedArg1;
        }
        if (need < 1)
        {
            need = 1;
        }
        if (finished || have > need)
        {
            have = need;
        }
        if (label != null)
        {
            label.text = have + "/" + need;
        }
        if (slider != null)
        {
            slider.value = (float)have / need;
        }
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
