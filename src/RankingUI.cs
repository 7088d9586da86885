/*
 * Hosts the ranking window with world and alliance tabs. Init shows the loading indicator and
 * requests the rankings from the server. The alliance tab only opens for a player in an alliance;
 * otherwise selection returns to the world tab and a join tip is shown.
 */
using UnityEngine;

public class RankingUI : MonoBehaviour
{
    public UIRadioButton WorldBtn;
    public UILabel WorldBtnLabel;
    public UIRadioButton AllianceBtn;
    public UILabel AllianceBtnLabel;

    public GameObject WorldRankPanel;
    public GameObject AllianceRankPanel;
    
    void Awake()
    {
        //init the title
        this.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(3400));
    }

    void Start()
    {
    }

    public void Init()
    {
        LittleLoading.Open();
        GameSendMsg.C2SSendRankings();
    }

    void OnClickWorld()
    {
        WorldRankPanel.SetActive(true);
        AllianceRankPanel.SetActive(false);
        // The shown tab's button gets 0 and the other gets 1; OnClickAlliance uses the opposite
        // order.
        Game.Instance.ChangeRadioButton(0, WorldBtn.gameObject, 120);
        Game.Instance.ChangeRadioButton(1, AllianceBtn.gameObject, 120);
    }

    void OnClickAlliance()
    {
		 // Outside an alliance, the radio selection is forced back to world and a join tip is
		 // added under CenterCityUI. The panels are left as they are.
		 if (!Game.AlliancesMgr.AllianceState)
        {
			WorldBtn.Set(true);
			AllianceBtn.Set(false);

            GameObject allianceJoinPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI");
			GameObject temp = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, allianceJoinPrefab);
        }
        else
        {
            WorldBtn.Set(false);
            AllianceBtn.Set(true);
            AllianceRankPanel.SetActive(true);
            WorldRankPanel.SetActive(false);
            Game.Instance.ChangeRadioButton(1, WorldBtn.gameObject, 120);
            Game.Instance.ChangeRadioButton(0, AllianceBtn.gameObject, 120);
        }
    }
}
