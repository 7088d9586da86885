/*
 * Holds client-side pay state: the product list, all pay reward entries from the server, and two
 * views of specialGoods 3 entries, the ids already bought and the entries still offered.
 * S2CPayRewardList and InitMonthReward each rebuild the offered list from the other two and then
 * raise a Game event, so whichever arrives last decides the result. Lookups are linear scans
 * returning the first match or null.
 */
using net_pb;
using System.Collections.Generic;

public class PayMgr
{
    private List<Product_Pay> _payItemList = new List<Product_Pay>();
    public List<Product_Pay> payItemList
    {
        get { return _payItemList; }
        set { _payItemList = value; }
    }

    public bool isAssignFinishBySDK;
    public bool isAssignFinishByServer;
    public bool isAssignFinishBySDKCount;
    public bool isAssignFinishByCount;

    private List<S2CPayReward> _payRewardList = new List<S2CPayReward>();
    public List<S2CPayReward> PayRewardList
    {
        get { return _payRewardList; }
        set { _payRewardList = value; }
    }
    /// <summary>
    /// Entries with specialGoods 3 whose id is not in the bought list; both server handlers rebuild
    /// it rather than merge into it.
    /// </summary>
    private List<S2CPayReward> _payMonthRewardList = new List<S2CPayReward>();
    public List<S2CPayReward> PayMonthRewardList
    {
        get { return _payMonthRewardList; }
    }

    /// <summary>
    /// 购买过月卡ID列表
    /// </summary>
    private List<int> _havaBuyMonthRewardList = new List<int>();
    public List<int> HavaBuyMonthRewardList
    {
        get { return _havaBuyMonthRewardList; }
    }

	/// <summary>
	/// Returns the first product whose GetProductID equals ID, or null when none does.
	/// </summary>
	public Product_Pay getProductItem(string ID)
    {
        for(int i=0;i<payItemList.Count;++i)
        {
            if(ID == payItemList[i].GetProductID())
            {
                return payItemList[i];
            }
        }
        return null;
    }

    //活动礼包列表
    public void S2CPayRewardList(S2CPayRewards payRewards)
    {
        // The null check is on the old list; the server's list then replaces it whole, so code
        // holding the previous list keeps the old contents.
        if(_payRewardList != null)
        {
            _payRewardList = payRewards.payReward;
        }
        // 请求后清除按次领取活动类型。
        if (_payMonthRewardList != null && _payMonthRewardList.Count>0)
        {
            _payMonthRewardList.Clear();
        }
        // With known bought ids, each unbought specialGoods 3 entry is looked up by id and added
        // unless that id is already listed. GetPayRewardById returns the first match, so duplicate
        // ids yield one entry.
        if (_havaBuyMonthRewardList != null && _havaBuyMonthRewardList.Count > 0)
        {
            for (int i = 0; i < _payRewardList.Count; ++i)
            {
                if (_payRewardList[i].specialGoods == 3)
                {
                    bool isHave = false;
                    for (int k = 0; k<_havaBuyMonthRewardList.Count;++k)
                    {
                        if (_havaBuyMonthRewardList[k] == _payRewardList[i].id)
                        {
                            isHave = true;
                            break;
                        }
                    }
                    if (!isHave)
                    {
                        S2CPayReward info = GetPayRewardById(_payRewardList[i].id);
                        if (info != null && !CheckIsHave(info))
                        {
                            _payMonthRewardList.Add(info);
                        }
                    }
                }
            }
        }
        else
        {
            // With no bought ids, every non-null specialGoods 3 entry is offered.
            for (int i = 0; i < _payRewardList.Count; ++i)
            {
                if (_payRewardList[i] != null && _payRewardList[i].specialGoods == 3)
                {
                    _payMonthRewardList.Add(_payRewardList[i]);
                }
            }
        }
        // Raised after both lists have been rebuilt.
        Game.S2COnPayReward();
    }
    public S2CPayReward GetPayRewardById(int id)
    {
        if (_payRewardList == null)
        {
            return null;
        }
        for(int i=0;i<_payRewardList.Count;++i)
        {
            if (_payRewardList[i] != null && id == _payRewardList[i].id)
            {
                return _payRewardList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 購買條件：
    /// CheckIsHaveByPayId(int id) == false;
    /// CheckHavePayIdInPayMonthRewardList(int id) == false;
    /// </summary>
    /// <param name="list"></param>
    public void InitMonthReward(PBInts list)
    {
        // Replaces the bought ids with the server's list, then rebuilds the offered list from it.
        if (_havaBuyMonthRewardList != null)
        {
            _havaBuyMonthRewardList = list.ids;
        }
        // 請求後初始化可領取月卡列表
        if (_payMonthRewardList != null && _payMonthRewardList.Count > 0)
        {
            _payMonthRewardList.Clear();
        }
        if (_payRewardList != null && _payRewardList.Count > 0)
        {
            for (int i = 0; i < _payRewardList.Count; ++i)
            {
                if (_payRewardList[i].specialGoods == 3)
                {
                    bool isHave = false;
                    for (int k = 0; k < _havaBuyMonthRewardList.Count; ++k)
                    {
                        if (_havaBuyMonthRewardList[k] == _payRewardList[i].id)
                        {
                            isHave = true;
                            break;
                        }
                    }
                    if (!isHave)
                    {
                        S2CPayReward info = GetPayRewardById(_payRewardList[i].id);
                        if (info != null)
                        {
                            _payMonthRewardList.Add(info);
                        }
                    }
                }
            }
            // With no reward entries the offered list is only cleared and no event fires.
            Game.S2CMonthReward();
        }
    }
    public S2CPayReward GetPayMonthRewardByPayId(int id)
    {
        if (_payMonthRewardList != null)
        {
            for (int i = 0; i < _payMonthRewardList.Count; ++i)
            {
                if (_payMonthRewardList[i].id == id)
                {
                    return _payMonthRewardList[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// True when the id is among the offered entries.
    /// </summary>
    public bool CheckIsHaveByPayId(int id)
    {
        if (_payMonthRewardList != null)
        {
            for (int i = 0; i < _payMonthRewardList.Count; ++i)
            {
                if (_payMonthRewardList[i].id == id)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// True when the id is in the bought list.
    /// </summary>
    public bool CheckHavePayIdInPayMonthRewardList(int id)
    {
        if (_havaBuyMonthRewardList != null)
        {
            for (int i = 0; i < _havaBuyMonthRewardList.Count; ++i)
            {
                if (_havaBuyMonthRewardList[i] == id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// First entry whose payGroup equals groupId, or null.
    /// </summary>
    public S2CPayReward GetPayRewardByGroupId(int groupId)
    {
        for (int i = 0; i < _payRewardList.Count; ++i)
        {
            if (_payRewardList[i] != null && _payRewardList[i].payGroup == groupId)
            {
                return _payRewardList[i];
            }
        }
        return null;
    }
    private bool CheckIsHave(S2CPayReward info)
    {
        if (_payMonthRewardList != null)
        {
            for (int i = 0; i < _payMonthRewardList.Count; ++i)
            {
                if (_payMonthRewardList[i].id == info.id)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
