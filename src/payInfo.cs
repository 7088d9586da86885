/*
 * Shop cell for one Pay table row. It shows icon, price, gold amount and a hot tag, then one of
 * three offers in priority order: a purchase limit, a first-purchase bonus or a timed ongoing
 * bonus. Counts come from the matching Product_Pay when one exists, otherwise from SdkforWin's
 * test list. Pressing buy disables the button and asks the server to check the purchase. The reply
 * either reports it as already bought or starts SdkforWin.ThroughArgs, and a charge-update event
 * rebuilds the cell through updateInfo.
 */
using UnityEngine;
using net_pb;

public class payInfo : MonoBehaviour
{
    public UILabel moneyCount_Label;
    public UILabel payForMoney;
    public UITexture IconSpr;
    public string itenCost;
    public UILabel moreMoney;
    public UILabel xiangou;
    public GameObject remai;
    public UIButton button;
    private int index = 18;
    public string proID;
    public Product_Pay payItemInfo;
    /// <summary>
    /// Seconds left on the ongoing bonus; Update counts it down while bol is true.
    /// </summary>
    public double times;
    public bool bol = false;
    private string timeStr;
    private string moreMoneyStr;
    private int payID;
    public GameObject topImg;
    /// <summary>
    /// Set by Btn_Pay. It keeps the button disabled until delatTime runs out or updateInfo resets
    /// it.
    /// </summary>
    private bool isClickBuy = false;
    private float delatTime = 0f;

    void OnEnable()
    {
        // Subscribed only while enabled. Every cell receives every pay check reply, so S2CPayCheck
        // filters by payID.
        Game.Instance.S2CchargeUpdateAfterEvent += new Game.OnS2CchargeUpdateAfter(updateInfo);
        Game.Instance.S2CPayCheckEvent += new Game.OnS2CPayCheck(S2CPayCheck);
    }

    void OnDisable()
    {
        Game.Instance.S2CchargeUpdateAfterEvent -= new Game.OnS2CchargeUpdateAfter(updateInfo);
        Game.Instance.S2CPayCheckEvent -= new Game.OnS2CPayCheck(S2CPayCheck);
    }
    void Start()
    {

    }
    void Update()
    {
        if (bol == true)
        {
            times = times - RealTime.deltaTime;
            timeStr = DateTimeExtend.ToSmartTimeFormatString((int)times);
            moreMoney.text = "+" + this.moreMoneyStr +"(" + timeStr + ")";
            // The cast truncates toward zero, so the timer stops once less than a second remains
            // and the bonus text is cleared.
            if ((int)times == 0)
            {
                bol = false;
                timeOver();
            }
        }
        if (isClickBuy==true)
        {
            delatTime-=RealTime.deltaTime;
            if (delatTime <= 0)
            {
                isClickBuy = false;
                button.isEnabled = true;
            }
            
        }
    }
    public void updateInfo()
    {
        // Clears the timer, texts, sold-out marker and click lock before rebuilding, because
        // InitItemList does not reset all of them.
        bol = false;
        xiangou.text = string.Empty;
        moreMoney.text = string.Empty;
        topImg.SetActive(false);
        delatTime = 0;
        isClickBuy = false;
        button.isEnabled = true;
        this.InitItemList(payID);
    }
    public void InitItemList(int payId)
    {
        this.payID = payId;
        ExlRow temp = ExlDataMgr.Pay.GetRowById(payId);
        if (temp != null)
        {
            // Reads the Goods_ID column of the Pay row.
            payItemInfo = Game.PayMsg.getProductItem(temp.GetRowField(ExlField_Pay.Goods_ID).ToString());
            IconSpr.mainTexture = GameAssetCache.LoadTexture(ExlField_Pay.Get_Res(payId), false, true, true);
            if ("1" == temp.GetRowField(ExlField_Pay.Hot).ToString())
            {
                remai.gameObject.SetActive(true);
            }
            else
            {
                remai.gameObject.SetActive(false);
            }

            string priceStr = string.Empty;
            // The store product's price is used when it is loaded; otherwise the Pay column value
            // is shown.
            if (payItemInfo != null)
            {
                priceStr = payItemInfo.GetPrice_amount_micros();
            }
            else
            {
                //测试数据
                priceStr = temp.GetRowField(ExlField_Pay.Pay).ToString();
            }
            payForMoney.text = priceStr;
            int add1 = (int)temp.GetRowField(ExlField_Pay.Getgold);
            moneyCount_Label.text = GameCoinUtil.ToQianFenHaoString(add1) + " G";
            proID = temp.GetRowField(ExlField_Pay.Goods_ID).ToString();
            moreMoney.text = string.Empty;
            xiangou.text = string.Empty;
            // A positive Limit takes priority. When GetDayCount reaches it, the button is disabled
            // and topImg shown; otherwise the limit text appears. Example: Limit 1 after one
            // purchase today disables the cell.
            if ((int)temp.GetRowField(ExlField_Pay.Limit) > 0)
            {//限购
                int add=(int)temp.GetRowField(ExlField_Pay.Bouns_f);
                moreMoney.text = string.Empty;
                if (this.payItemInfo != null)
                {
                    if (payItemInfo.GetDayCount() >= (int)temp.GetRowField(ExlField_Pay.Limit))
                    {
                        button.isEnabled = false;
                        topImg.SetActive(true);

                    }
                    else
                    {
                        xiangou.text = ExlDataMgr.GetText(2000076);
                    }
                }
                else
                {
                    // Without a product, the test entry's arg3 stands in for the day count; no
                    // entry at all counts as not yet bought.
                    PBArg3 testGetItem = SdkforWin.testGetItem(payId);
                    if (testGetItem != null)
                    {
                        if (testGetItem.arg3 >= (int)temp.GetRowField(ExlField_Pay.Limit))
                        {
                            topImg.SetActive(true);
                            button.isEnabled = false;
                        }
                        else
                        {
                            xiangou.text = ExlDataMgr.GetText(2000076);
                        }
                    }
                    else
                    {
                        xiangou.text = ExlDataMgr.GetText(2000076);
                    }
                }
            }
            else if ((int)temp.GetRowField(ExlField_Pay.Bouns_f) > 0)
            {//首次赠送
                int add=(int)temp.GetRowField(ExlField_Pay.Bouns_f);
                // Test mode always takes the else branch, even when a product exists.
                if (this.payItemInfo != null && SdkforWin.isTestBuy== false)
                {
                    // After the first purchase the first-time bonus no longer applies. If a
                    // bouns_d bonus is configured, its timer takes over; otherwise no bonus is
                    // shown.
                    if (payItemInfo.GetAllCount() >= 1)
                    {//使用赠送的活动

                        if (0 < (int)temp.GetRowField(ExlField_Pay.bouns_d))
                        {
                            add=(int)temp.GetRowField(ExlField_Pay.bouns_d);
                            moreMoney.text = string.Empty;
                            moreMoneyStr = GameCoinUtil.ToQianFenHaoString(add);
                            // Timer length is the campaign end seconds minus the current seconds;
                            // for example, 1000 - 400 gives 600. It starts only if positive, so an
                            // expired campaign shows no bonus.
                            times = double.Parse(PayAcvitityList.endDateSeconds(temp.GetRowField(ExlField_Pay.bouns_d_ts).ToString())) - double.Parse(PayAcvitityList.xDateSeconds());
                            if (times > 0)
                            {
                                bol = true;
                            }
                        }
                    }
                    else
                    {
                        moreMoney.text = "+"+GameCoinUtil.ToQianFenHaoString(add);
                        xiangou.text = ExlDataMgr.GetText(2000075);
                    }
                }
                else 
                {
                    PBArg3 testGetItem = SdkforWin.testGetItem(payId);
                    if (testGetItem != null)
                    {
                        // arg2 stands in for the all-time purchase count in test data.
                        if (testGetItem.arg2 >= 1)
                        {//使用赠送的活动
                            if (0< (int)temp.GetRowField(ExlField_Pay.bouns_d))
                            {
                                add = (int)temp.GetRowField(ExlField_Pay.bouns_d);
                                moreMoney.text = string.Empty;
                                moreMoneyStr = GameCoinUtil.ToQianFenHaoString(add);
                                times = double.Parse(PayAcvitityList.endDateSeconds(temp.GetRowField(ExlField_Pay.bouns_d_ts).ToString())) - double.Parse(PayAcvitityList.xDateSeconds());
                                if (times > 0)
                                {
                                    bol = true;
                                }
                            }                            
                        }
                        else
                        {
                            moreMoney.text = "+"+GameCoinUtil.ToQianFenHaoString(add);
                            xiangou.text = ExlDataMgr.GetText(2000075);
                        }
                    }
                    else
                    {
                        moreMoney.text = "+"+GameCoinUtil.ToQianFenHaoString(add);
                        xiangou.text = ExlDataMgr.GetText(2000075);
                    }
                }                            
            }
            else if ((int)temp.GetRowField(ExlField_Pay.bouns_d) > 0)
            {//持续赠送
                int add = (int)temp.GetRowField(ExlField_Pay.bouns_d);
                moreMoney.text = string.Empty;
                moreMoneyStr = GameCoinUtil.ToQianFenHaoString(add);
                times = double.Parse(PayAcvitityList.endDateSeconds(temp.GetRowField(ExlField_Pay.bouns_d_ts).ToString())) - double.Parse(PayAcvitityList.xDateSeconds());
                if (times > 0)
                {
                    bol = true;
                }
            }
        }
    }
    public void timeOver()
    {
        moreMoney.text = string.Empty;
    }
    private void GetAllianceByGifts(int payID)
    {
        ExlRow temRow = ExlDataMgr.AllianceGift.GetRowById(payID * index);
        if (temRow != null)
        {
            
        }
    }

    public void Btn_Pay()
    {
        // The 40-second lock stops repeated taps while the check and purchase are pending.
        delatTime = 40;
        isClickBuy = true;
        button.isEnabled = false;
        LittleLoading.Open(20);
        GameSendMsg.SendC2SPayCheck(payID);
    }
    private void S2CPayCheck(PBIntKeyValue info)
    {
        // The overlay is closed on any reply, including replies meant for other cells.
        LittleLoading.Close();
        if (info == null)
        {
            return;
        }
        if (info.key == payID)
        {
            // A value of 1 means already bought and shows a message. Otherwise the purchase goes
            // ahead with the product's id or, without a product, the table's Goods_ID.
            if (info.value == 1)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10017, false);//已经购买
            }
            else
            {
                if (this.payItemInfo != null)
                {
                    SdkforWin.ThroughArgs(this.payItemInfo.GetProductID());                        
                }
                else
                {
                    SdkforWin.ThroughArgs(this.proID);                        
                }
            }
        }
    }
}
