/*
 * Shows one month-card offer and counts down to its end. InitData fills prices, sale tag, daily
 * and total gold and the remaining seconds, then arms the countdown. Update shows the countdown
 * every frame and closes the window at zero; Game's month-reward event also closes it while the
 * component is enabled. The pay buttons send a product id to SdkforWin.
 */
using UnityEngine;
using net_pb;
using CellLib;
public class PayMonthRewardUI : MonoBehaviour
{
    public UILabel SaleLabel;
    public UILabel TimeLabel;
    public UILabel TotalGoldLabel;
    public UILabel DayGoldLabel;
    public UILabel OldPriceLabel;
    public UILabel CurPriceLabel;

    /// <summary>
    /// Seconds left on the offer, counted down by unscaled frame time once InitData sets bol.
    /// </summary>
    private double times;
    private bool bol;
    Product_Pay payItemInfo;
    S2CPayReward curMothRewardInfo;
    void OnEnable()
    {
        Singleton<Game>.Instance.OnS2CMonthRewardEvt += S2CMonthRewardUpdate;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CMonthRewardEvt -= S2CMonthRewardUpdate;
    }
    void S2CMonthRewardUpdate()
    {
        OnClickClose();
    }
    void Start()
    {

    }
   void Update()
    {
        if (bol)
        {
            times -= RealTime.deltaTime;
            TimeLabel.text = string.Format(ExlDataMgr.GetText(2905), DateTimeExtend.ToDayHourMinuteSecondString((int)times));
            if ((int)times <= 0)
            {
                bol = false;
                OnClickClose();
            }
        }
    }
    public void InitData(S2CPayReward mothRewardInfo)
    {
        if(Game.PayMsg.PayRewardList == null)
        {
            return;
        }
        if(mothRewardInfo == null)
        {
            return;
        }
        curMothRewardInfo = mothRewardInfo;
        payItemInfo = Game.PayMsg.getProductItem(mothRewardInfo.goodsId);
        string goodsPrice = string.Empty;
        string goodsPrice2 = string.Empty;
        if (payItemInfo!=null)
        {
            goodsPrice2 = payItemInfo.GetPrice_amount_micros();
            // Removes digits and '.' (ASCII 48 to 57 and 46) to keep only the currency text; for
            // example, US$4.99 leaves US$.
            for (int i = 0; i < goodsPrice2.Length; i++)
            {
                int asciiCode = (int)goodsPrice2[i];
                if (asciiCode >= 48 && asciiCode <= 57 || asciiCode == 46)
                continue;
                goodsPrice += goodsPrice2[i];
            }
            // Old price is the price times payShould, divided by 1,000,000; GetPrice 4990000 and
            // payShould 2 give 9.98 after the currency prefix.
            OldPriceLabel.text = goodsPrice + string.Format("{0:f2}", (payItemInfo.GetPrice() * float.Parse(mothRewardInfo.payShould)) / 1000000f);

        }
        else
        {
            // Without product info the price is built from the entry's pay; pay 4.99 and payShould
            // 2 give a current price of US$4.99 and an old price of US$9.98.
            goodsPrice2 = string.Format("US${0}", mothRewardInfo.pay);
            for (int i = 0; i < goodsPrice2.Length; i++)
            {
                int asciiCode = (int)goodsPrice2[i];
                if (asciiCode >= 48 && asciiCode <= 57 || asciiCode == 46)
                    continue;
                goodsPrice += goodsPrice2[i];
            }
            float eee = float.Parse(mothRewardInfo.pay);
            float ff = float.Parse(mothRewardInfo.payShould);            
            OldPriceLabel.text = goodsPrice + string.Format("{0:f2}", eee * ff);            
        }
        CurPriceLabel.text = goodsPrice2;
        // rewardStatus 0 hides the sale tag; any other value is used as the text id for it.
        if(int.Parse(mothRewardInfo.rewardStatus) == 0)
        {
            SaleLabel.gameObject.SetActive(false);
        }
        else
        {
            SaleLabel.text = ExlDataMgr.GetText(int.Parse(mothRewardInfo.rewardStatus));
        }
        int type = mothRewardInfo.rewardCnd;
        GUIDebugger.AddDebugString("--PayMonthRewardUI InitData() ---mothRewardInfo.id===" + mothRewardInfo.id + ",,mothRewardInfo.startingTime===" + mothRewardInfo.startingTime + ",,mothRewardInfo.rewardTs===" + mothRewardInfo.rewardTs);
        //活动的结束日期
        long rewardTs = long.Parse(PayAcvitityList.endDateSeconds(mothRewardInfo.rewardTs));
        // Offer length in seconds; rewardHour 24 gives 86,400.
        long timeStamp = mothRewardInfo.rewardHour * 3600;
        // rewardCnd 0 counts to the entry's end date. Otherwise it counts to the earlier of start
        // plus length and the end date; start 1,000,000, length 86,400 and end 1,050,000 give
        // 1,050,000 minus now.
        if (type == 0)
        {
            times = double.Parse(PayAcvitityList.endDateSeconds(mothRewardInfo.rewardTs)) - double.Parse(PayAcvitityList.xDateSeconds());
        }
        else
        {
            long sCurTimeS = long.Parse(PayAcvitityList.xDateSeconds());
            if (SdkforWin.isTestBuy)
            {
                int firstBuyTime = SdkforWin.testRewardGetItem(mothRewardInfo.id);
                long endTime = firstBuyTime + timeStamp;
                if (endTime > rewardTs)
                {
                    times = rewardTs - sCurTimeS;
                }
                else if (endTime <= rewardTs)
                {
                    times = endTime - sCurTimeS;
                }
            }
            else
            {
                GUIDebugger.AddDebugString("=======FullScreenPop=====");
                var payInfo = Game.PayMsg.getProductItem(mothRewardInfo.goodsId);
                // Missing product info starts the window at 0.
                int cNDSTime1 = payInfo != null ? payInfo.GetCND_Start_time() : 0;
                long endTime = cNDSTime1+timeStamp;
                if (endTime > rewardTs)
                {
                    times = rewardTs - sCurTimeS;
                }
                else if (endTime <= rewardTs)
                {
                    times = endTime - sCurTimeS;
                }
            }
        }

        DayGoldLabel.text = GameCoinUtil.ToQianFenHaoString(mothRewardInfo.getgold) + " " + ExlDataMgr.GetText(1081);
        // Total gold is the daily gold times 31.
        TotalGoldLabel.text = GameCoinUtil.ToQianFenHaoString(mothRewardInfo.getgold * 31);
        
        bol = true;
    }
    /// <summary>
    /// Buys by the product's id when the product is known, else by the entry's goodsId.
    /// </summary>
    public void OnClickPayBtn()
    {
        if (payItemInfo!=null)
        {
            SdkforWin.ThroughArgs(payItemInfo.GetProductID());
        }
        else
        {
            SdkforWin.ThroughArgs(curMothRewardInfo.goodsId);
        }
        
    }
    private void OnClickPayBtn2()
    {
        if (payItemInfo != null)
        {
            SdkforWin.ThroughArgs(payItemInfo.GetProductID());
        }
        else
        {
            SdkforWin.ThroughArgs(curMothRewardInfo.goodsId);
        }
    }
    public void OnClickClose()
    {
        WorldUIMain.Instance.CloseWindows(null);
    }
}
