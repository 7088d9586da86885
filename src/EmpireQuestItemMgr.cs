using UnityEngine;

/// <summary>
/// One empire quest in the quest list (the recommended one, or the next of a category): icon
/// and name, and a collect button once it is finished. Clicking the row opens the quest detail;
/// collecting asks the server for the reward (mission type 1). Effect is the glow the list
/// restarts when the row refreshes.
/// </summary>
public class EmpireQuestItemMgr : MonoBehaviour
{
    public UITexture Icon;
    public UILabel NameLab;
    public GameObject CollectBtn;
    public GameObject RecommendMark;
    public GameObject Effect;

    private EmpireQuestListMgr owner;
    private EmpireQuest quest;

    public void Init(EmpireQuestListMgr list, EmpireQuest quest, bool recommend)
    {
        owner = list;
        this.quest = quest;
        ExlRow row = ExlDataMgr.EmpireQuest.GetRowById(quest.id);
        if (row != null)
        {
            if (NameLab != null) NameLab.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_EmpireQuest.EmpireQuestName).ToString());
            if (Icon != null) Icon.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_EmpireQuest.QuestIcon).ToString(), false, true, true);
        }
        if (CollectBtn != null) CollectBtn.SetActive(quest.state == EmpireQuestState.Finished);
        if (RecommendMark != null) RecommendMark.SetActive(recommend);
    }

    void OnClick()
    {
        GameObject go = WorldUIMain.Instance.OpenUIWindow("Prefabs/Quest/QuestDetail");
        if (go == null) return;
        QuestDetailMgr detail = go.GetComponent<QuestDetailMgr>();
        if (detail != null) detail.Init(quest);
    }

    public void OnCollectClick()
    {
        if (quest.state != EmpireQuestState.Finished) return;
        GameSendMsg.C2SDeliverMission(1, quest.id);
        if (owner != null) owner.SendToGuide();
    }
}
