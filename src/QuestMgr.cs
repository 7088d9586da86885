using System.Collections.Generic;

/// <summary>
/// The player's quests.
/// </summary>
public class QuestMgr
{
    /// <summary>
    /// Ids of the empire quests, from the EmpireQuest table.
    /// </summary>
    public List<int> EmpireQuestList = new List<int>();

    public void Clear()
    {
        EmpireQuestList.Clear();
    }

    public void InitEmpireQuestList()
    {
        ExlData table = ExlDataMgr.GetDataByName("EmpireQuest");
        for (int i = 0; table != null && i < table.GetRowCount(); i++)
        {
            EmpireQuestList.Add((int)table.GetRowByIndex(i).GetRowField(0));
        }
    }
}
