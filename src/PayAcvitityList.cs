/*
 * Builds and runs a paged carousel of purchasable pay activities. GetActivityCount filters
 * Game.PayMsg.PayRewardList into Activity_exl_List by time window, purchase limit, bought-month
 * list and product availability, sorted by rewardOrder. initActivityForScroll then spawns one
 * PayActivity card per entry under actPranet, and ListPointRefresh spawns a matching row of
 * indicator dots. Both walk the same list, so the filtering must run first. While more than one
 * activity is shown, Update counts down seven seconds and advances right, and each finished
 * centering moves the blue dot and restarts the countdown.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class PayAcvitityList : MonoBehaviour
{
    /// <summary>
    /// Maps each activity's position in Activity_exl_List to its spawned card; an entry skipped for
    /// being null leaves its key absent.
    /// </summary>
    public Dictionary<int, GameObject> Children = new Dictionary<int, GameObject>();
    public UIScrollView _UIScrollView;

    /// <summary>
    /// Filtered activities in rewardOrder order; cards and indicator dots both use indices into
    /// this list.
    /// </summary>
    public List<S2CPayReward> Activity_exl_List = new List<S2CPayReward>();
    public GameObject Activity_changeList;
    /// <summary>
    /// Indicator dots in the same order as Activity_exl_List; setChangeList indexes it by card
    /// index.
    /// </summary>
    public List<GameObject> Activity_change_List = new List<GameObject>();

    /// <summary>
    /// Gray and blue dot textures, loaded in Start and swapped by setChangeList for unselected and
    /// selected dots.
    /// </summary>
    public Texture change_hui_ad;
    public Texture change_lan_ad;

    public GameObject actPranet;

    public UICenterOnChild uiCenterOnChild;
    /// <summary>
    /// Index of the card whose dot is currently blue; OnDragFinished compares the newly centered
    /// card against it.
    /// </summary>
    private int PayIndex;

    private GameObject ObjNow;
    private GameObject ObjNext;
    private GameObject prefab;

    private UIScrollView scrollView;

    /// <summary>
    /// Auto-advance countdown in seconds; bol arms it, and Update calls OnClickRightBtn when it
    /// reaches zero.
    /// </summary>
    private float times;
    private bool bol;

    private int bgp = 0;

	void OnEnable() 
	{
		scrollView = this.transform.GetComponent<UIScrollView>();
		// onFinished fires once UICenterOnChild finishes centering a card, and that handler is
		// what moves the dot and rearms the timer.
		uiCenterOnChild.onFinished += OnDragFinished;
        // Each reward-condition update from Game only re-lays the dot grid.
        Singleton<Game>.Instance.OnsetRewardCNDSingle += Refresh;
	}

    void OnDisable()
    {
        Singleton<Game>.Instance.OnsetRewardCNDSingle -= Refresh;
    }

	void OnDestroy()
	{
		uiCenterOnChild.onFinished -= OnDragFinished;
	}

	private void OnDragFinished()
	{
		// Reads the index from the centered card's PayActivity, so a card must have been centered
		// when this runs.
		int indexNum = uiCenterOnChild.centeredObject.GetComponent<PayActivity>().indexNum;
		GUIDebugger.AddDebugString(indexNum.ToString());
		if (PayIndex == indexNum)
		{

		}
		else if (PayIndex < indexNum)
		{
			setChangeList(indexNum,PayIndex);
		}
		else
		{
			setChangeList(indexNum, PayIndex);
		}
		// Stored after setChangeList so the old index can be turned gray before it is replaced.
		PayIndex = indexNum;

		// Restarting the countdown here makes manual drags and automatic advances both wait a full
		// seven seconds before the next move.
		TweenPositionFinish();
	}

	void Start () 
	{
		change_hui_ad = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui", false, true, true) as Texture;
		change_lan_ad = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan", false, true, true) as Texture;
    }

    void Update() 
	{
		if (bol)
		{
			// RealTime.deltaTime is NGUI's unscaled frame time, so the countdown keeps running
			// when Time.timeScale is zero.
			times -= RealTime.deltaTime;
			if (times <= 0)
			{
				OnClickRightBtn();
				// Disarmed after one advance; OnDragFinished rearms it once the centering
				// completes, which makes the cycle repeat.
				bol = false;
			}
		}
    }

    /// <summary>
    /// Rebuilds everything from Game.PayMsg: it clears the list and all spawned cards and dots,
    /// refilters, resets the selection to index 0, and rebuilds the dots with the first one blue.
    /// It then calls the PayUIS three transform levels up, so this object must sit at that depth.
    /// </summary>
    public void reSetActivityList()
    {
		bol = false;
		Activity_exl_List.Clear();
		if (Children != null)
		{
			Children.Clear();
		}
        if (this.transform.childCount > 0)
        {
            NGUITools.ClearChildren(this.transform, true);
        }
        if (Activity_changeList.transform.childCount > 0)
        {
            NGUITools.ClearChildren(Activity_changeList.transform, true);
        }
        // Must precede ListPointRefresh, which spawns one dot per entry added here.
        GetActivityCount();
		PayIndex = 0;

        Activity_change_List.Clear();

        ListPointRefresh();

        this.transform.parent.parent.parent.GetComponent<PayUIS>().PayGetChargeActivityResp();
    }

    /// <summary>
    /// Handler for Game's reward-condition event; the payload is ignored and only the dot grid is
    /// repositioned.
    /// </summary>
    void Refresh(net_pb.PBIntKeyValue info)
    {
        if (Activity_changeList != null)
        {
            Activity_changeList.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// Spawns one dot per activity, blue for index 0 and gray for the rest, matching PayIndex after
    /// a reset.
    /// </summary>
    void ListPointRefresh()
    {
        for (int i = 0; i < Activity_exl_List.Count; i++)
        {
            UnityEngine.Object childprefabs = GameAssetCache.LoadPrefab("Prefabs/Pay/Pay_change", false, true, true);
            GameObject child = NGUITools.AddChild(Activity_changeList, childprefabs as GameObject);
            if (i == 0)
            {
                child.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan", false, true, true) as Texture;
            }
            else
            {
                child.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui", false, true, true) as Texture;
            }
            Activity_change_List.Add(child);
            Activity_changeList.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// Spawns the cards and arms the seven-second auto-advance only when there are at least two,
    /// since a single card has nowhere to move.
    /// </summary>
    public void InitPayAcvitityList()
    {
        initActivityForScroll();
        bol = false;
        if (Activity_exl_List.Count > 1)
        {
            times = 7.0f;
            bol = true;
        }
    }

    /// <summary>
    /// Rebuilds the cards under actPranet from Activity_exl_List, keying Children by list index so
    /// card and dot indices line up. It then resets the scroll view and re-lays the grid so card 0
    /// is in view.
    /// </summary>
    public void initActivityForScroll()
    {
        if (Children!=null && Children.Count > 0)
        {
            Children.Clear();
        }
        if (actPranet.transform == null)
        {
            return;
        }
        if (actPranet.transform.childCount > 0)
        {
            NGUITools.ClearChildren(actPranet.transform, false);
        }
        S2CPayReward reward;
        for(int a = 0; a < Activity_exl_List.Count; ++a)
        {
            reward = Activity_exl_List[a];
            // A null entry gets no card and no Children key; the i + 2 fallback in the arrow
            // handlers can step over one such gap.
            if (reward == null)
            {
                continue;
            }
            UnityEngine.Object childprefabs = GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivity", false, true, true);
			GameObject child = NGUITools.AddChild(actPranet, childprefabs as GameObject);
			PayActivity childTmp = child.GetComponent<PayActivity>();
            // Two-digit padding keeps names in index order when they are compared as text, for
            // indices below 100; for example, index 3 becomes PayList03.
            child.name = "PayList" + string.Format("{0:d2}", a);
            childTmp.indexNum = a;
            childTmp.InitData(reward);
			Children.Add(a, childTmp.gameObject);
			if (a == 0)
			{
                // ObjNow holds the first card.
                ObjNow =  childTmp.gameObject;
            }
		}
        PayIndex = 0;

        _UIScrollView.ResetPosition();
        _UIScrollView.ResetClipping();
        actPranet.GetComponent<UIGrid>().Reposition();
    }

	/// <summary>
	/// Turns the dot at indexNum blue and the dot at lastNum gray. With fewer than two dots no
	/// texture changes. An indexNum past the last dot wraps to 0; for example, with three dots,
	/// index 3 lights dot 0.
	/// </summary>
	private void setChangeList(int indexNum, int lastNum)
	{
        if (Activity_change_List.Count > 1)
        {
            if (indexNum > Activity_change_List.Count - 1)
            {
                indexNum = 0;
            }
            if (indexNum < Activity_change_List.Count)
            {
                Activity_change_List[indexNum].GetComponent<UITexture>().mainTexture = change_lan_ad;
            }

            Activity_change_List[lastNum].GetComponent<UITexture>().mainTexture = change_hui_ad;
        }
        if (Activity_changeList != null)
        {
            Activity_changeList.GetComponent<UIGrid>().Reposition();
        }
    }

	/// <summary>
	/// Re-runs InitData on objNext with its own current reward, refreshing that card, then re-lays
	/// the dot grid; objNow is not read.
	/// </summary>
	private void AvtivityNext(GameObject objNow, GameObject objNext)
	{
		if (objNext == null)
		{
			return;
		}
		var vipActivity = objNext.GetComponent<PayActivity>();
		if (vipActivity == null)
		{
			return;
		}
		vipActivity.InitData(vipActivity.CurPayReward);
		if (Activity_changeList != null)
		{
			Activity_changeList.GetComponent<UIGrid>().Reposition();
		}
	}


	/// <summary>
	/// Performs the same refresh as AvtivityNext on objNext.
	/// </summary>
	private void AvtivityLast(GameObject objNow, GameObject objNext)
	{
		if (objNext == null)
		{
			return;
		}
		var vipActivity = objNext.GetComponent<PayActivity>();
		if (vipActivity == null)
		{
			return;
		}
		vipActivity.InitData(vipActivity.CurPayReward);
		if (Activity_changeList != null)
		{
			Activity_changeList.GetComponent<UIGrid>().Reposition();
		}
	}

	/// <summary>
	/// Arms the seven-second countdown, again only with at least two activities.
	/// </summary>
	void TweenPositionFinish()
	{
		if (Activity_exl_List.Count > 1)
		{
			times = 7.0f;
			bol = true;
		}
	}

    /// <summary>
    /// Centers the previous card, falling back to two back to step over a missing key; it does not
    /// wrap, so at card 0 nothing happens.
    /// </summary>
    public void OnClickLeftBtn()
    {
        int i = GetIndex();
        if (Children.ContainsKey(i - 1))
        {
            uiCenterOnChild.CenterOn(Children[i - 1].transform);
        }
        else if(Children.ContainsKey(i - 2))
        {
            uiCenterOnChild.CenterOn(Children[i - 2].transform);
        }
	}

    /// <summary>
    /// Centers the next card, then the one two ahead, then wraps to card 0; when no card is
    /// centered GetIndex gives -100, so the wrap branch centers card 0.
    /// </summary>
    public void OnClickRightBtn()
    {
        int i = GetIndex();
        if (Children.ContainsKey(i + 1))
        {
            uiCenterOnChild.CenterOn(Children[i + 1].transform);
        }
        else if (Children.ContainsKey(i + 2))
        {
            uiCenterOnChild.CenterOn(Children[i + 2].transform);
        }
        else if (Children.ContainsKey(0))
        {			
            uiCenterOnChild.CenterOn(Children[0].transform);
        }
	}

    /// <summary>
    /// Scans keys 0 through actPranet's child count for the centered card and returns -100 when
    /// none matches, far enough below 0 that i ± 1 and i ± 2 never hit a real key.
    /// </summary>
    private int GetIndex()
    {
        for (int i = 0; i <= actPranet.transform.childCount; ++i)
        {
			if (Children.ContainsKey(i))
			{
				if (Children[i] == uiCenterOnChild.centeredObject)
				{
					return i;
				}
			}
        }
        return -100;
    }
    /// <summary>
    /// Game.GetServerTimeMs appears to return milliseconds despite its name, because this
    /// divides by 1000. For example, 1700000000123 gives "1700000000".
    /// </summary>
    public static string xDateSeconds()
    {
        long num = Game.GetServerTimeMs();
        long val = num / 1000;
        return val.ToString();
    }


    /// <summary>
    /// Converts a date string to Unix seconds on the server clock. It measures the span from the
    /// server's current time, reparsed as a date, to the parsed date. It adds that span in ticks to
    /// the server time in ticks (1 ms is 10000 ticks) and divides by 10,000,000 ticks per second.
    /// With server time 1,700,000,000,000 ms and a date one hour later, evt is
    /// 17,000,000,000,000,000 + 36,000,000,000 and the result is 1700003600.
    /// </summary>
    public static string endDateSeconds(string time)
    {
        GUIDebugger.AddDebugString("===========endDateSeconds : " + time);
        //活动的结束日期
        DateTime start = Convert.ToDateTime(time);
        //开始的时间戳

        long sStartTimeS = Game.GetServerTimeMs();

        //服务器当前日期
        string dateString = Game.FormatTime(Game.GetServerTimeMs(), "yyyy/MM/dd HH:mm:ss");

        // Formatting and reparsing drops the milliseconds, so both dates carry whole-second
        // precision before they are subtracted.
        DateTime dataTimeStart = Convert.ToDateTime(dateString);

        TimeSpan timeSpan = start.Subtract(dataTimeStart);

        long evt = sStartTimeS * 10000 + timeSpan.Ticks;

        return (evt / 10000000).ToString();
    }

    /// <summary>
    /// 获取活动List
    /// </summary>
    //以RewardArray数组里面的东西建立List（->用于排序）
    public void GetActivityCount()
    {
        // S2CPayReward = 一个活动的所有数据。
        for (int i = 0; i < Game.PayMsg.PayRewardList.Count; ++i)
        {
            S2CPayReward info = Game.PayMsg.PayRewardList[i];
            if (info == null)
            {
                continue;
            }
            // && binds tighter than ||, so there are two cases. An entry whose specialGoods is not
            // 3 needs the time window, purchase limit and a res other than "0". A specialGoods 3
            // entry needs the window, the limit and an id not already in the bought list.
            if(info.specialGoods != 3 && isAvailable(info) && CheckLimitCount(info) && info.res != "0" || info.specialGoods == 3 && isAvailable(info) && CheckLimitCount(info) && CheckMonthRewardCanBuy(info))
            {
                // When isPayUsed is false, an entry is kept only if its goodsId matches a product
                // in payItemList; otherwise every passing entry is kept.
                if(!IxneLix_SDK.isPayUsed)
                {
                    for(int j=0;j<Game.PayMsg.payItemList.Count;++j)
                    {
                        if(Game.PayMsg.payItemList[j].GetProductID() == info.goodsId)
                        {
                            Activity_exl_List.Add(info);
                            break;
                        }
                    }
                }
                else
                {
                    Activity_exl_List.Add(info);
                }
                // Re-sorted after each add, so the list stays ascending by rewardOrder.
                Activity_exl_List.Sort(CompareLines);
            }
        }
    }
	// 排序
	public static int CompareLines(S2CPayReward a, S2CPayReward b) 
	{
		// Ascending by rewardOrder; equal orders return 0, and List.Sort is unstable, so ties may
		// come out in any order.
		int ida = a.rewardOrder;
		int idb = b.rewardOrder;
		if (ida < idb)
		{
			return -1;
		}
		else if (ida > idb)
		{
			return 1;
		}
		return 0;
	}

    /// <summary>
    /// True when now, in server Unix seconds, lies between startingTime and rewardTs inclusive. For
    /// a non-zero rewardCnd, the reward's own window of rewardHour hours from its start time must
    /// also not have run out.
    /// </summary>
    public bool isAvailable(S2CPayReward payreward)
    {
        if (payreward == null)
        {
            return false;
        }
        long sSecondInt = long.Parse(PayAcvitityList.xDateSeconds());        
        GUIDebugger.AddDebugString("--payactivity isAvailable() ---payreward.id==="+ payreward.id + ",,payreward.startingTime==="+ payreward.startingTime + ",,payreward.rewardTs==="+ payreward.rewardTs);        
        long sRewardTs = long.Parse(PayAcvitityList.endDateSeconds(payreward.rewardTs));
        long sStartingTime = long.Parse(PayAcvitityList.endDateSeconds(payreward.startingTime));
        if (sSecondInt > sRewardTs || sSecondInt < sStartingTime)
        {
            return false;
        }

        int type = payreward.rewardCnd;

        // rewardCnd 0 means only the date window applies.
        if (type == 0)
        {
            return true;
        }
		else
		{
            GUIDebugger.AddDebugString("----------------------Goods_ID = " + payreward.goodsId);
            if (SdkforWin.isTestBuy)
            {
                // In test-buy mode the start time comes from SdkforWin; 0 means no start recorded,
                // so the entry is hidden.
                int firstBuyTime = SdkforWin.testRewardGetItem(payreward.id);
                if (firstBuyTime == 0)
                {
                    return false;
                }
                // For example, firstBuyTime 1,000,000 and rewardHour 24 give endTime 1,086,400,
                // and the entry shows while now is below that.
                long endTime = firstBuyTime + payreward.rewardHour * 3600;

                if (sSecondInt < endTime)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                var payInfo = Game.PayMsg.getProductItem(payreward.goodsId);
                if(payInfo == null)
				{
                    GUIDebugger.AddDebugString("===================================payInfopayInfopayInfopayInfopayInfopayInfo------------");
                    return false;
                }
                // Outside test mode the window starts at the product's CND start time, and 0 again
                // hides the entry.
                int CND_Start_Time = payInfo.GetCND_Start_time();
                GUIDebugger.AddDebugString("===================================CND_Start_Time = " + CND_Start_Time);
                if (CND_Start_Time == 0)
                {
                    return false;
                }
                long timeStamp = CND_Start_Time + payreward.rewardHour * 3600;
                if (sSecondInt < timeStamp)
                {
                    return true;
                }
				else
				{
                    GUIDebugger.AddDebugString("===================================SecondInt = "+ sSecondInt + "    CND_END_TIME = "+ timeStamp);
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// False once the buy count reaches rewardLimit; for example, limit 2 with count 2 is rejected,
    /// and a limit of 0 means no limit. Outside test mode an entry with no matching product is
    /// rejected before the limit is read, even with limit 0.
    /// </summary>
    private bool CheckLimitCount(S2CPayReward payreward)
    {
        if (payreward == null)
	    {
	        return false;
	    }
	    int RewardLimit = payreward.rewardLimit;


        if (SdkforWin.isTestBuy)
        {
            // arg2 of the test item is the purchase count compared with the limit.
            int times = SdkforWin.testGetItem(payreward.id).arg2;
            if (RewardLimit == 0)
            {
                return true;
            }
            else if (times >= RewardLimit)
            {
                return false;
            }
        }
        else
        {
            var payInfo = Game.PayMsg.getProductItem(payreward.goodsId);
            if (payInfo == null)
            {
                return false;
            }
            if (RewardLimit == 0)
            {
                return true;
            }
            else if (payInfo.GetAllCount() >= RewardLimit)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// False when the reward id is already in the bought-month list, so a bought entry stays out of
    /// the carousel; a null or empty list allows every entry.
    /// </summary>
    bool CheckMonthRewardCanBuy(S2CPayReward payreward)
    {
        if(Game.PayMsg.HavaBuyMonthRewardList != null && Game.PayMsg.HavaBuyMonthRewardList.Count > 0)
        {
            for (int i = 0; i < Game.PayMsg.HavaBuyMonthRewardList.Count; ++i)
            {
                if (payreward.id == Game.PayMsg.HavaBuyMonthRewardList[i])
                {
                    return false;
                }
            }
        }
        return true;
    }
}
