using UnityEngine;

/// <summary>
/// The quest window: one tab a kind of quest (empire, daily, alliance, VIP). Other windows open
/// it straight on a tab; the tab's page shows and the others hide.
/// </summary>
public class QuestMainUIMgr : MonoBehaviour
{
    public const int EmpireTab = 0;
    public const int DailyTab = 1;
    public const int AllianceTab = 2;
    public const int VIPTab = 3;

    /// <summary>Per tab: its page, and the toggle of its button.</summary>
    public GameObject[] Pages;
    public UIToggle[] Tabs;

    public int CurrentTab = EmpireTab;

    public void OnDailyQuestBtnClick()
    {
        ShowTab(DailyTab);
    }

    public void OnAllianceQuestBtnClick()
    {
        ShowTab(AllianceTab);
    }

    public void OnVIPQuestBtnClick()
    {
        ShowTab(VIPTab);
    }

    private void ShowTab(int tab)
    {
        CurrentTab = tab;
        for (int i = 0; Pages != null && i < Pages.Length; i++)
        {
            if (Pages[i] != null) Pages[i].SetActive(i == tab);
        }
        if (Tabs != null && tab < Tabs.Length && Tabs[tab] != null) Tabs[tab].value = true;
    }
}
