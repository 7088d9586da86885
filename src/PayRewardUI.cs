/*
 * Opens the pay reward window for a mail-delivered reward: OpenRewardPanel closes other panels,
 * opens the prefab, and InitReward fills the gold label and one scrollable row per reward. lingqu
 * claims the mail's reward from the server, updates local items and closes the top tip bar.
 */
using net_pb;
using UnityEngine;
using System.Collections.Generic;

public class PayRewardUI : MonoBehaviour
{

    public GameObject PayRewarsUI;


    public UILabel Get_GoldLabel;

    public GameObject ItemParents;
    private GameObject ItemListPrefab;
    public long mailID;
    private List<GameObject> itemList = new List<GameObject>();
    private UIScrollView sView;
    public List<PBReward> Reward;
	void Start()
    {

    }
    void Update()
    {

    }
	
    /// <summary>
    /// Names each row by its reward's arg2 padded to three digits, so 7 becomes PayRewardList007,
    /// and drags on a row scroll the UIScrollView on ItemParents' parent. The table and scroll
    /// position are reset only after all rows exist.
    /// </summary>
    private void InitReward(List<PBReward> Reward, int gold, long mailID)
	{
        ItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Pay/PayRewardUISuccessList", false, true, true) as GameObject;
        Get_GoldLabel.text = gold.ToString();
        this.mailID = mailID;
        this.Reward = Reward;
		foreach (var a in Reward)
		{     
			GameObject Items = NGUITools.AddChild(ItemParents, ItemListPrefab);
			Items.name = "PayRewardList" + string.Format("{0:d3}", a.arg2);
			itemList.Add(Items);
			UIDragScrollView uIDragScrollView = Items.GetComponent<UIDragScrollView>();
			sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
			uIDragScrollView.scrollView = sView;
        
			Paypackage_info packageInfo = Items.GetComponent<Paypackage_info>();
			packageInfo.InitItemList(a);
        }
		ItemParents.GetComponent<UITable>().Reposition();
		sView.ResetPosition();
    }
    public static void OpenRewardPanel(List<PBReward> Reward,int gold,int BoxType, long mailID)
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        GameObject parent = WorldUIMain.Instance.OpenUIWindow("Prefabs/Pay/PayRewardUI",0);
        if(parent == null)
        {
            return;
        }
        PayRewardUI script = parent.GetComponent<PayRewardUI>();
        script.InitReward(Reward,gold, mailID);
    }

    public void lingqu()
    {
        // Shows a loading cover before the claim for mailID is sent.
        LittleLoading.Open(10f);
        GameSendMsg.MailDeliverReward(mailID);
        Singleton<Game>.Instance.IsOpenByLevelUp = false;

        // Local items are updated from Reward right away, without waiting for a reply.
        Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(Reward);
        Btn_ClickClosePayToPopup();
    }

    public void Btn_ClickClosePayToPopup()
    {
        // Closes the tip bar only when PayRewarsUI is assigned.
        if (PayRewarsUI != null)
        {
            WorldUIMain.Instance.CloseUIWindow(WndID.WND_ID_BASE_TOP_TIP_BAR);
        }
    }
}
