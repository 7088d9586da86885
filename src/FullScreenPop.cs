/*
 * Fills a full-screen offer panel from a pay reward record and drives its purchase flow. InitData
 * looks up the reward by id and derives the displayed prices, texts and remaining seconds. It also
 * sets the special-offer art and builds up to eight reward entries, then starts the countdown.
 * Update redraws that countdown each frame and closes all UI panels when it reaches zero. Btn_Pay
 * sends a pay check to the server; the reply arrives through the event subscribed in OnEnable, and
 * S2CPayCheck then passes a product id to SdkforWin. Awake loads the list prefab that InitData
 * later uses for entries.
 */
using UnityEngine;
using net_pb;
using System.Globalization;

public class FullScreenPop : MonoBehaviour
{
    public GameObject FullScreenPopPrefab;
    public GameObject pace;
    public GameObject fight;
    public GameObject cv;
    public GameObject aircraft;
    public GameObject power;
    public UILabel goldText;
    public UILabel oldPriceText;
    public UILabel PriceText;
    public UILabel BonusText;
    public UILabel timeText;
    public UILabel CallToActionText;
    public UILabel titleText;
    public UILabel saleText;
    /// <summary>
    /// Store product for the reward's goodsId; when it is null, prices fall back to the reward's
    /// own pay value with a US$ prefix.
    /// </summary>
    public Product_Pay payItemInfo;
    public GameObject ItemParents;
    public UITexture specialShow;
    public UIButton PayBtn;

    int curPayId = 0;
    /// <summary>
    /// Set only at the end of a complete InitData; while true, Update counts Times down and
    /// refreshes the label.
    /// </summary>
    bool bol = false;
    /// <summary>
    /// Seconds left on the offer; Update subtracts each frame's time from it.
    /// </summary>
    double Times;
    string TimeStr;
    GameObject ItemListPrefab;
    S2CPayReward fullScreenPayReward;
    /// <summary>
    /// Displayed price text, kept so the pay popup can show it when no store product exists.
    /// </summary>
    string priceStr;
    float delatTime;
    /// <summary>
    /// While set, delatTime counts down in Update and the pay button is re-enabled once it reaches
    /// zero.
    /// </summary>
    bool isClickBuy = false;

    void OnEnable()
    {
        // Paired with the removal in OnDisable so only an enabled panel receives pay-check
        // replies.
        Singleton<Game>.Instance.S2CPayCheckEvent += S2CPayCheck;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CPayCheckEvent -= S2CPayCheck;
    }

    void Awake()
    {
        // Loaded once, before InitData needs it to create reward entries.
        ItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Pay/PayPopupPayUIFullScreenList", false, true, true) as GameObject;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (bol)
        {
            Times -= RealTime.deltaTime;
            TimeStr = DateTimeExtend.ToDayHourMinuteSecondString((int)Times);
            timeText.text = string.Format(ExlDataMgr.GetText(2905), TimeStr);
            // The cast truncates toward zero, so any value above -1 and below 1 closes the panel;
            // for example, 0.4 seconds left gives 0.
            if ((int)Times == 0)
            {
                Btn_ClickClosePayToPopup();
            }
        }
        if (isClickBuy)
        {
            delatTime -= RealTime.deltaTime;
            if (delatTime <= 0)
            {
                isClickBuy = false;
                PayBtn.isEnabled = true;
            }
        }
    }

    public void InitData(int payID)
    {
        curPayId = payID;
        // Without the reward list, or with an unknown id, the panel stays unfilled and the
        // countdown never starts.
        if (Game.PayMsg.PayRewardList == null)
            return;
        fullScreenPayReward = Game.PayMsg.GetPayRewardById(payID);
        if (fullScreenPayReward == null)
            return;

        #region 价格

        payItemInfo = Game.PayMsg.getProductItem(fullScreenPayReward.goodsId);
        string _savePrice = string.Empty;
        string price = string.Empty;
        if (payItemInfo != null)
        {
            price = payItemInfo.GetPrice_amount_micros();
            // Keeps only characters that are neither digits nor a dot to get the currency prefix;
            // for example, "US$4.99" leaves "US$".
            for (int i = 0; i < price.Length; i++)
            {
                int temp = price[i];
                if (temp >= 48 && temp <= 57 || temp == 46)
                    continue;
                _savePrice += price[i];
            }
            // Old price is GetPrice() times payShould divided by one million, shown to two
            // decimals; for example, 4990000 × 2 / 1000000 gives 9.98. payShould is parsed with
            // the invariant culture, so it must use a dot.
            oldPriceText.text = _savePrice + string.Format("{0:f2}", payItemInfo.GetPrice() * float.Parse(fullScreenPayReward.payShould, CultureInfo.InvariantCulture) / 1000000);
        }
        else
        {
            price = string.Format("US${0}", fullScreenPayReward.pay);
            for (int i = 0; i < price.Length; i++)
            {
                int temp = price[i];
                if (temp >= 48 && temp <= 57 || temp == 46)
                    continue;
                _savePrice += price[i];
            }
            // Example: pay "4.99" and payShould "2" show "US$9.98" as the old price.
            float oldPriceF = float.Parse(fullScreenPayReward.pay, CultureInfo.InvariantCulture);
            float shouldpay = float.Parse(fullScreenPayReward.payShould, CultureInfo.InvariantCulture);
            oldPriceText.text = _savePrice + string.Format("{0:f2}", oldPriceF * shouldpay);
        }
        PriceText.text = price;
        priceStr = price;
        #endregion


        #region 描述文字

        titleText.text = ExlDataMgr.GetTranslation(fullScreenPayReward.heading);
        // rewardText and rewardStatus hold text ids where 0 means none; a non-numeric value makes
        // int.Parse throw.
        if (int.Parse(fullScreenPayReward.rewardText) == 0)
        {
            CallToActionText.text = string.Empty;
        }
        else
        {
            CallToActionText.text = ExlDataMgr.GetText(int.Parse(fullScreenPayReward.rewardText));
        }
        if (int.Parse(fullScreenPayReward.rewardStatus) == 0)
        {
            saleText.gameObject.SetActive(false);
        }
        else
        {
            saleText.text = ExlDataMgr.GetText(int.Parse(fullScreenPayReward.rewardStatus));
        }

        #endregion


        #region 倒计时

        int cnd = fullScreenPayReward.rewardCnd;
        GUIDebugger.AddDebugString("--fullScreenPop InitData() ---fullScreenPayReward.id===" + fullScreenPayReward.id + ",,fullScreenPayReward.startingTime===" + fullScreenPayReward.startingTime + ",,fullScreenPayReward.rewardTs===" + fullScreenPayReward.rewardTs);
        long curEnd = long.Parse(PayAcvitityList.endDateSeconds( fullScreenPayReward.rewardTs));
        long rewardHour = (long)fullScreenPayReward.rewardHour * 3600;
        // Condition 0 counts down to the offer end; other conditions count to activation plus
        // rewardHour hours, capped at the offer end.
        if (cnd == 0)
        {
            Times = double.Parse(PayAcvitityList.endDateSeconds( fullScreenPayReward.rewardTs)) - double.Parse(PayAcvitityList.xDateSeconds());
        }
        else
        {
            long nowTimeSecond = long.Parse(PayAcvitityList.xDateSeconds());
            if (SdkforWin.isTestBuy)
            {
                int sectime = SdkforWin.testRewardGetItem(fullScreenPayReward.id);
                long time = sectime + rewardHour;
                // Example: activation 1000 and rewardHour 2 give 8200; with an offer end of 5000
                // the cap applies and Times is 5000 minus now.
                if (time > curEnd)
                {
                    Times = curEnd - nowTimeSecond;
                }
                else if (time <= curEnd)
                {
                    Times = time - nowTimeSecond;
                }
            }
            else
            {
                GUIDebugger.AddDebugString("=======FullScreenPop=====");
                Product_Pay payInfo = Game.PayMsg.getProductItem(fullScreenPayReward.goodsId);

                // Without a store product, the countdown runs to the offer end.
                int CND_Start_Time = payInfo != null ? payInfo.GetCND_Start_time() : 0;
                long time = payInfo != null ? CND_Start_Time + rewardHour : curEnd;
                if (time > curEnd)
                {
                    Times = curEnd - nowTimeSecond;
                }
                else if (time <= curEnd)
                {
                    Times = time - nowTimeSecond;
                }
            }
        }
        #endregion


        #region 奖励
        goldText.text = GameCoinUtil.ToQianFenHaoString(fullScreenPayReward.getgold);
        int bonus = fullScreenPayReward.rewardBonus;
        if (bonus > 0)
        {
            BonusText.text = "+ " + GameCoinUtil.ToQianFenHaoString(bonus) + " " + ExlDataMgr.GetText(10407);
        }
        else
        {
            BonusText.text = string.Empty;
        }
        #endregion


        #region 特殊礼包

        // All five art objects are hidden first, so at most one is shown; a res outside 1 to 5
        // leaves them all hidden.
        int specialGoods = int.Parse(fullScreenPayReward.res);
        aircraft.SetActive(false);
        cv.SetActive(false);
        fight.SetActive(false);
        power.SetActive(false);
        pace.SetActive(false);
        specialShow.gameObject.SetActive(false);
        switch (specialGoods)
        {
            case 1:
                fight.SetActive(true);
                break;
            case 2:
                power.SetActive(true);
                break;
            case 3:
                cv.SetActive(true);
                specialShow.gameObject.SetActive(true);
                // Only case 3 also shows specialShow, with the texture loaded from the reward's
                // carrierR path.
                specialShow.mainTexture = GameAssetCache.LoadTexture(fullScreenPayReward.carrierR, false, true, true) as Texture;
                break;
            case 4:
                aircraft.SetActive(true);
                break;
            case 5:
                pace.SetActive(true);
                break;
        }
        #endregion


        #region 礼包列表

        // Entries are built only while the container is empty, so a second InitData keeps the
        // first list instead of adding duplicates.
        if (ItemParents.transform.childCount == 0)
        {
            CreateGoldPackage(fullScreenPayReward.reward);
        }
        #endregion

        // Started last, so any early return above leaves the countdown stopped.
        bol = true;
    }



    void CreateGoldPackage(string Reward)
    {
        // Reward is a comma-separated list, and only its first eight entries are shown. Each
        // entry's text before its first colon goes into the object name, and the whole entry goes
        // to Paypackage_info.
        string[] PackageArr = Reward.Split(StaticValue.COMMA_CHAR);

        int index = 0;
        foreach (var pack in PackageArr)
        {
            index += 1;
            if (index > 8) break;
            GameObject go = NGUITools.AddChild(ItemParents, ItemListPrefab);
            go.name = "PayPackage" + string.Format("{0:d3}", pack.Split(StaticValue.COLON_CHAR)[0]);
            Paypackage_info packageinfo = go.GetComponent<Paypackage_info>();
            packageinfo.InitItemList(pack, 165);//165为图片尺寸
        }
        // Repositions the table after all children are added so the entries are laid out together.
        ItemParents.GetComponent<UITable>().Reposition();
    }

    public void Btn_PayToPopuForWindow()
    {
        GameObject obj = WorldUIMain.Instance.OpenWindows("Prefabs/Pay/PayPopupPayUI");
        // Returns without action when the window can't be opened.
        if (obj == null) return;
        Pay_ToPopup PayToPop = obj.GetComponent<Pay_ToPopup>();
        if (payItemInfo != null)
        {
            PayToPop.PayGetChargeActivityResp(fullScreenPayReward, payItemInfo.GetPrice_amount_micros());
        }
        else
        {
            PayToPop.PayGetChargeActivityResp(fullScreenPayReward, priceStr);
        }
    }

    public void Btn_Pay()
    {
        // Disables the button and shows the loading indicator until the pay-check reply arrives.
        PayBtn.isEnabled = false;
        LittleLoading.Open();
        GameSendMsg.SendC2SPayCheck(curPayId);
    }

    void S2CPayCheck(PBIntKeyValue info)
    {
        LittleLoading.Close();
        if (info == null) return;
        // Value 1 reports a server error. Any other value goes on to purchase with the store
        // product id, or with goodsId when no store product was found.
        if (info.value == 1)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10017);//服务器内部错误
        }
        else
        {
            if (payItemInfo != null)
            {
                SdkforWin.ThroughArgs(payItemInfo.GetProductID());
            }
            else
            {
                SdkforWin.ThroughArgs(fullScreenPayReward.goodsId);
            }
        }
    }


    public void Btn_ClickClosePayToPopup()
    {
        // Closing happens only when FullScreenPopPrefab is assigned, and it closes all UI panels
        // rather than this one alone.
        if (FullScreenPopPrefab != null)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
        }
    }
}
