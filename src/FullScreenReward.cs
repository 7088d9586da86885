/*
 * Shows a floating countdown button for the current pay offer and opens the matching offer window
 * when it is clicked. Start stores the instance and requests pay rewards, and later events pick
 * the offer. Month rewards that pass four checks (display window, purchase limit, player
 * condition, special flag) are sorted cheapest first and take precedence over the offer id sent
 * with FullScreenEvt. initFullScreenRewardBtn then loads the button icon, computes the remaining
 * seconds and, inside the offer window, shows the button and may queue a popup. Update counts down
 * and, on expiry, hides the button and asks the server again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// 全屏悬浮的那个定时器，和弹出界面 : 游戏界面
/// </summary>
public class FullScreenReward : MonoBehaviour
{
    public GameObject rewardBtn;
    //变化图片
    public UITexture btnImg;
    //计时界面上数字
    public UILabel timeText;
    /// <summary>
    /// specialGoods of the current offer; 3 marks an offer that never queues the popup and opens
    /// PayMonthRewardUI instead of FullScreenPop.
    /// </summary>
    private int thisSpecialGoods = -1;
    public int payID;
    /// <summary>
    /// True while the button is shown and its countdown runs; only setBtn changes it.
    /// </summary>
    bool bol = false;
    /// <summary>
    /// Seconds left; for conditioned offers SetTime caps it at the offer end.
    /// </summary>
    double Times;
    S2CPayReward fullScreenPayReward;
    long _EndTime;//（到时间）过期时间
    string TimeStr;//显示时间
    int rewardCND;//奖励类型
    long SecondIng;//现在时间
    long SecondIntEND;//结束时间
    /// <summary>
    /// Offer start in seconds, parsed from startingTime; before it, the button is not shown.
    /// </summary>
    long SecondIntSTART;
    long SecondContinued;//礼包持续总时间
    int CND_Start_Time;//礼包激活

    /// <summary>
    /// Assigned in Start, so it is null until this component has started.
    /// </summary>
    public static FullScreenReward _instance;
    public bool isOpening = false;
    public UITable PayTable;

    /// <summary>
    /// Offer id from the last FullScreenEvt; it is -1 until one arrives, and a negative id hides
    /// the button.
    /// </summary>
    private int nextPayId = -1;


    /// <summary>
    /// Set by the first FullScreenEvt. Before that, S2CMonthRewardUpdate has no fallback offer and
    /// leaves the button unchanged when no month reward qualifies.
    /// </summary>
    private bool isFullScreenOrMonthReward = false;

    void OnEnable()
    {
        // Each subscription is removed in OnDisable, so a disabled button ignores these events.
        Singleton<Game>.Instance.OnPayRewardEvt += C2SFullscreenGet;
        Singleton<Game>.Instance.FullScreenEvt += initFullScreenOrMonthReward;
        Singleton<Game>.Instance.OnS2CMonthRewardEvt += S2CMonthRewardUpdate;
        if (PayTable != null)
        {
            // Asks the table to lay out again on its next update once the button is enabled.
            PayTable.repositionNow = true;
        }
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnPayRewardEvt -= C2SFullscreenGet;
        Singleton<Game>.Instance.FullScreenEvt -= initFullScreenOrMonthReward;
        Singleton<Game>.Instance.OnS2CMonthRewardEvt -= S2CMonthRewardUpdate;
    }

    // Use this for initialization
    void Start()
    {
        _instance = this;
        // The reply drives the events subscribed in OnEnable, which select and show the offer.
        GameSendMsg.C2SGetPayRewards();

    }

    void C2SFullscreenGet()
    {
        // Each pay-reward event is answered with a full-screen request.
        GameSendMsg.C2SFullScreenGet();
    }


    // Update is called once per frame
    void Update()
    {
        if (bol)
        {
            Times -= RealTime.deltaTime;
            TimeStr = DateTimeExtend.ToDayHourMinuteSecondString((int)Times);
            timeText.text = TimeStr;
            // setBtn(false) clears bol, so the request below is sent once per expiry rather than
            // every frame.
            if ((int)Times <= 0)
            {
                setBtn(false);
                GameSendMsg.C2SFullScreenGet();
            }
        }
    }
    //隐藏
    public void SetRewardBtnActive(bool active)
    {
        // Ignored while no countdown runs. For conditioned offers, SetTime recomputes Times from
        // the values stored by initFullScreenRewardBtn before the button is toggled.
        if (!bol) return;
        if (rewardCND != 0) SetTime();
        rewardBtn.SetActive(active);
    }

    public void setBtn(bool active)
    {
        // bol and the button's visibility change together, and the table is repositioned for the
        // changed layout.
        TableReset();
        bol = active;
        rewardBtn.SetActive(active);
        GUIDebugger.AddDebugString("setBtn == " + active);
    }

    void S2CMonthRewardUpdate()
    {
        List<S2CPayReward> payRewardCyclesList = new List<S2CPayReward>();
        if (Game.PayMsg.PayMonthRewardList != null)
        {
            for (int index = 0; index < Game.PayMsg.PayMonthRewardList.Count; index++)
            {
                // Only offers that pass all four checks qualify; CheckCND rejects condition 0 and
                // CheckSpecial requires rewardSpecial 1.
                if (isAvailable(Game.PayMsg.PayMonthRewardList[index]) && CheckLimitCount(Game.PayMsg.PayMonthRewardList[index]) && CheckCND(Game.PayMsg.PayMonthRewardList[index]) && CheckSpecial(Game.PayMsg.PayMonthRewardList[index]))
                {
                    payRewardCyclesList.Add(Game.PayMsg.PayMonthRewardList[index]);
                }
            }
            // Ascending by pay, so index 0 is the cheapest; for example, pays "9.99" and "4.99"
            // put 4.99 first.
            payRewardCyclesList.Sort(SortMonthRewardList);
        }

        if (payRewardCyclesList != null && payRewardCyclesList.Count > 0)
        {
            initFullScreenRewardBtn(payRewardCyclesList[0].id);
        }
        else
        {
            // Falls back to the last FullScreenEvt offer only after one has arrived.
            if (isFullScreenOrMonthReward)
            {
                initFullScreenRewardBtn(nextPayId);
            }
        }
    }

    void initFullScreenOrMonthReward(int payId)
    {
        isFullScreenOrMonthReward = true;
        nextPayId = payId;
        List<S2CPayReward> payRewardCyclesList = new List<S2CPayReward>();
        if (Game.PayMsg.PayMonthRewardList != null)
        {
            for (int index = 0; index < Game.PayMsg.PayMonthRewardList.Count; index++)
            {
                // Same selection as S2CMonthRewardUpdate; a qualifying month reward wins over
                // payId.
                if (isAvailable(Game.PayMsg.PayMonthRewardList[index]) && CheckLimitCount(Game.PayMsg.PayMonthRewardList[index]) && CheckCND(Game.PayMsg.PayMonthRewardList[index]) && CheckSpecial(Game.PayMsg.PayMonthRewardList[index]))
                {
                    payRewardCyclesList.Add(Game.PayMsg.PayMonthRewardList[index]);
                }
            }
            payRewardCyclesList.Sort(SortMonthRewardList);
        }

        if (payRewardCyclesList != null && payRewardCyclesList.Count > 0)
        {
            initFullScreenRewardBtn(payRewardCyclesList[0].id);
        }
        else
        {
            initFullScreenRewardBtn(payId);
        }
    }

    int SortMonthRewardList(S2CPayReward a, S2CPayReward b)
    {
        // Compares by parsed pay; equal values return 0, so List.Sort does not fix their order.
        if (float.Parse(a.pay) > float.Parse(b.pay))
        {
            return 1;
        }
        else if (float.Parse(a.pay) < float.Parse(b.pay))
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    public void initFullScreenRewardBtn(int num)
    {
        GUIDebugger.AddDebugString("----------num = " + num);
        // A negative id hides the button; this exit and the next two also set isPoped.
        if (num < 0)
        {
            setBtn(false);
            SdkforWin.isPoped = true;
            return;
        }
        payID = num;
        if (Game.PayMsg.PayRewardList == null)
        {
            SdkforWin.isPoped = true;
            return;
        }
        fullScreenPayReward = Game.PayMsg.GetPayRewardById(payID);

        if (fullScreenPayReward == null) { SdkforWin.isPoped = true; return; } 
        string path = "Textures/Pay/";
        // res 1 to 5 picks the button icon; other values keep the previous texture.
        switch (int.Parse(fullScreenPayReward.res))
        {
            case 1:
                btnImg.mainTexture = GameAssetCache.LoadTexture(path + "CZ-hd-zhandou", false, true, true) as Texture;
                break;
            case 2:
                btnImg.mainTexture = GameAssetCache.LoadTexture(path + "CZ-hd-Power", false, true, true) as Texture;
                break;
            case 3:
                btnImg.mainTexture = GameAssetCache.LoadTexture(path + "CZ-hd-hangmu", false, true, true) as Texture;
                break;
            case 4:
                btnImg.mainTexture = GameAssetCache.LoadTexture(path + "CZ-hd-feiji", false, true, true) as Texture;
                break;
            case 5:
                btnImg.mainTexture = GameAssetCache.LoadTexture(path + "CZ-hd-heping", false, true, true) as Texture;
                break;
        }

        thisSpecialGoods = fullScreenPayReward.specialGoods;
        rewardCND = fullScreenPayReward.rewardCnd;
        SecondIng = long.Parse(PayAcvitityList.xDateSeconds());
        GUIDebugger.AddDebugString("--fullScreenReward initFullScreenRewardBtn() ---fullScreenPayReward.id===" + fullScreenPayReward.id + ",,fullScreenPayReward.startingTime===" + fullScreenPayReward.startingTime + ",,fullScreenPayReward.rewardTs===" + fullScreenPayReward.rewardTs);
        SecondIntEND = long.Parse(PayAcvitityList.endDateSeconds(fullScreenPayReward.rewardTs));
        SecondIntSTART = long.Parse(PayAcvitityList.endDateSeconds(fullScreenPayReward.startingTime));
        SecondContinued = ((long)fullScreenPayReward.rewardHour) * 3600;
        // Condition 0 counts down to the offer end; other conditions use the activation-based time
        // from SetTime.
        if (rewardCND == 0)
        {
            _EndTime = long.Parse(PayAcvitityList.endDateSeconds(fullScreenPayReward.rewardTs));
            Times = _EndTime - double.Parse(PayAcvitityList.xDateSeconds());
        }
        else
        {
            SetTime();
        }
        GUIDebugger.AddDebugString("------FullScreenReward SecondIng===" + SecondIng + ",SecondIntSTART" + SecondIntSTART + ",SecondIntEND====" + SecondIntEND);
        // Outside the offer window, the method returns and the button state is left as it was.
        if (SecondIng > SecondIntEND || SecondIng < SecondIntSTART)
        {
            return;
        }
        else
        {
            setBtn(true);
            // While a guide is running, the button is shown but no popup is queued and isPoped is
            // left unchanged.
            if (UIGuideMgr.gettype())
            {
                return;

            }
            if (Game.PopupControlMgr.IsOpen)
            {
                // Once isPoped is set, no popup is queued here, and offers with specialGoods 3 are
                // never queued.
                if (SdkforWin.isPoped)
                {
                    return;
                }
                if (thisSpecialGoods != 3)
                {
                    Game.PopupControlMgr.SetPopInfo(new object[] { 4, payID });
                }
            }
            SdkforWin.isPoped = true;
            // An already expired countdown hides the button right after it was shown.
            if ((int)Times <= 0)
            {
                GUIDebugger.AddDebugString("((int)Times <= 0)  == setBtn false");
                setBtn(false);
            }

            TableReset();
        }
    }

    private void SetTime()
    {
        // Test purchases take the activation time from SdkforWin; otherwise it comes from the
        // store product.
        if (SdkforWin.isTestBuy)
        {
            CND_Start_Time = SdkforWin.testRewardGetItem(payID);
            _EndTime = CND_Start_Time + SecondContinued;
            // Ends at activation plus rewardHour hours, capped at the offer end; for example,
            // activation 1000 with 1 hour gives 4600, and an offer end of 3000 makes Times 3000
            // minus SecondIng.
            if (_EndTime > SecondIntEND)
            {
                Times = SecondIntEND - SecondIng;
            } 
            else if (_EndTime <= SecondIntEND)
            {
                Times = _EndTime - SecondIng;
            }
            GUIDebugger.AddDebugString("CND_Start_Time = " + CND_Start_Time + "   fullScreenPayReward.rewardHour * 3600 = " + fullScreenPayReward.rewardHour * 3600 + "   Times = " + Times );
        }
        else
        { 
            GUIDebugger.AddDebugString("----FullScreenReward----");
            string goodsId = string.Empty;
            if (fullScreenPayReward != null && fullScreenPayReward.goodsId != null)  goodsId = fullScreenPayReward.goodsId; 
            Product_Pay payInfo = Game.PayMsg.getProductItem(goodsId);
            // Without a store product, the condition counts from 0.
            CND_Start_Time = payInfo != null ? payInfo.GetCND_Start_time() : 0;
            long time = CND_Start_Time + SecondContinued;
            if (time > SecondIntEND)
            {
                Times = SecondIntEND - SecondIng;
            }
            else if (time <= SecondIntEND)
            {
                Times = time - SecondIng;
            }
        }
    }
    /// <summary>
    /// 判断显示时间内
    /// </summary>
    /// <returns></returns>
    public bool isAvailable(S2CPayReward payreward)
    {
        if (payreward == null) return false;

        //get system time .
        long SecondInt = long.Parse(PayAcvitityList.xDateSeconds());
        //get config time .
        long SecondIntEND = long.Parse(PayAcvitityList.endDateSeconds(payreward.rewardTs));
        long SecondIntSTART = long.Parse(PayAcvitityList.endDateSeconds(payreward.startingTime));
        // Outside the start-to-end window the offer is unavailable; inside it, condition 0 is
        // available at once.
        if (SecondInt > SecondIntEND || SecondInt < SecondIntSTART)
        {
            return false;
        }
        //get reward cnd
        int CND = payreward.rewardCnd;
        if (CND == 0)
        {
            return true;
        }
        GUIDebugger.AddDebugString("---------FullScreenReward-------Goods_ID = " + payreward.goodsId);
        if (SdkforWin.isTestBuy)
        {
            int CND_Start_Time = SdkforWin.testRewardGetItem(payreward.id);
            if (CND_Start_Time == 0)//礼包激活为空
            {
                return false;
            }
            else//礼包在激活状态，倒计时
            {
                // An activation time of 0 means the offer is not activated. Otherwise it stays
                // available until activation plus rewardHour hours; for example, activation 1000
                // with 1 hour keeps it available while now is below 4600.
                long CND_END_TIME = CND_Start_Time + (long)payreward.rewardHour * 3600;
                if (SecondInt < CND_END_TIME)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            Product_Pay payInfo = Game.PayMsg.getProductItem(payreward.goodsId);
            // Without a store product, a conditioned offer is unavailable.
            if (payInfo == null)
            {
                GUIDebugger.AddDebugString("==============FullScreenReward============payInfopayInfopayInfopayInfopayInfopayInfo------------");
                return false;
            }
            int CND_Start_Time = payInfo.GetCND_Start_time();
            GUIDebugger.AddDebugString("==========FullScreenReward=========CND_Start_Time = " + CND_Start_Time);
            if (CND_Start_Time == 0)//礼包激活为空
            {
                return false;
            }
            else//礼包在激活状态，倒计时
            {
                long CND_END_TIME = CND_Start_Time + (long)payreward.rewardHour * 3600;
                if (SecondInt < CND_END_TIME)
                {
                    return true;
                }
                else
                {
                    GUIDebugger.AddDebugString("=============FullScreenReward=========SecondInt = " + SecondInt + "    CND_END_TIME = " + CND_END_TIME);
                    return false;
                }
            }
        }
    }

    bool CheckLimitCount(S2CPayReward payreward)
    {
        if (payreward == null) return false;
        //[0,不限制,大于0,限制次数]
        int limit = payreward.rewardLimit;
        GUIDebugger.AddDebugString("=============FullScreenReward=========limit = " + limit);
        // Test purchases compare the count from SdkforWin; the store branch uses the product's
        // total count.
        if (SdkforWin.isTestBuy)
        {
            int curCount = SdkforWin.testGetItem(payreward.id).arg2;
            if (limit == 0)
            {
                return true;
            }
            else if (curCount >= limit)
            {
                return false;
            }
        }
        else
        {
            Product_Pay payInfo = Game.PayMsg.getProductItem(payreward.goodsId);
            if (payInfo != null) GUIDebugger.AddDebugString("=============FullScreenReward=========payInfo.GetAllCount()=== " + payInfo.GetAllCount());
            // The product check comes before the limit check, so a missing product rejects even an
            // unlimited offer.
            if (payInfo == null)
            {
                return false;
            }

            if (limit == 0)
            {
                return true;
            }
            else if (payInfo.GetAllCount() >= limit)
            {
                return false;
            }
        }
        return true;
    }

    bool CheckCND(S2CPayReward payreward)
    {
        // Condition 0 and any value outside 1 to 5 fail; each case compares a player value with
        // rewardCndnum.
        if (payreward != null && payreward.rewardCnd != 0)
        {
            switch (payreward.rewardCnd)
            {
                case 1:
                    // Condition 1 compares the player's total power.
                    if (Singleton<Game>.Instance.GetTotalPower() >= payreward.rewardCndnum) return true;
                    return false;
                case 2:
                    // Condition 2 compares the level of the TENTAGON building.
                    if (Game.CityMgr.GetBuildingInfoById((int)BuildingID.TENTAGON).level >= payreward.rewardCndnum) return true;
                    return false;
                case 3:
                    // Conditions 3 to 5 compare commander entries in RoleData; a missing entry
                    // fails.
                    if (Singleton<Game>.Instance.RoleData.ContainsKey((int)officer_type.COMMANDER_CARRIER))
                    {
                        if (Singleton<Game>.Instance.RoleData[(int)officer_type.COMMANDER_CARRIER] >= payreward.rewardCndnum) return true;
                        return false;
                    }
                    return false;
                case 4:
                    if (Singleton<Game>.Instance.RoleData.ContainsKey((int)officer_type.COMMANDER_AIR))
                    {
                        if (Singleton<Game>.Instance.RoleData[(int)officer_type.COMMANDER_AIR] >= payreward.rewardCndnum) return true;
                        return false;

                    }
                    return false;
                case 5:
                    if (Singleton<Game>.Instance.RoleData.ContainsKey((int)officer_type.COMMANDER_GROUND))
                    {
                        if (Singleton<Game>.Instance.RoleData[(int)officer_type.COMMANDER_GROUND] >= payreward.rewardCndnum) return true;
                        return false;
                    }
                    return false;
            }
        }
        return false;
    }

    bool CheckSpecial(S2CPayReward payreward)
    {
        if (payreward == null) return false;
        // Only rewardSpecial 1 passes; 0 and every other value fail.
        if (payreward.rewardSpecial == 0)
            return false; 
        if (payreward.rewardSpecial == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 点击 开启弹出窗口
    /// </summary>
    public void openFullScreenRewardUI()
    {
        // Offers with specialGoods 3 open nothing here; fullScreenPayReward must already be set by
        // initFullScreenRewardBtn.
        if (fullScreenPayReward.specialGoods == 3)
        {
            return;
        }
        GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Pay/PayPopupPayUIFullScreen", 0);
        go.GetComponent<FullScreenPop>().InitData(payID);
    }
    void OnClickRewardBtn()
    {
        if (fullScreenPayReward == null)
            return;
        // Offers with specialGoods 3 open PayMonthRewardUI with the reward record; all others open
        // FullScreenPop for payID.
        if (fullScreenPayReward.specialGoods == 3)
        {
            GameObject go = WorldUIMain.Instance.OpenWindows("Prefabs/Pay/PayMonthRewardUI");
            go.GetComponent<PayMonthRewardUI>().InitData(fullScreenPayReward);
        }
        else
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Pay/PayPopupPayUIFullScreen", 0);
            go.GetComponent<FullScreenPop>().InitData(payID);
        }
    }
    public void TableReset()
    {
        if (PayTable != null)
        {
            // Lays the table out now and flags it to lay out again on its next update.
            PayTable.Reposition();
            PayTable.repositionNow = true;
        }
    }
}
