/*
 * Popup for one pay reward offer. PayGetChargeActivityResp fills the price, original price, gold,
 * title and reward rows from an S2CPayReward and starts a countdown. Update then ticks that
 * countdown and closes the popup once less than one second is left. Store data from Game.PayMsg is
 * preferred for the original price, the countdown start and the ID sent by Btn_pay; without it,
 * the reward's own fields are used.
 */
using UnityEngine;
using pbc = global::Google.ProtocolBuffers.Collections;
using net_pb;
using System.Collections.Generic;
using com.quareno.googlestore;

//充值弹出付款窗口
public class Pay_ToPopup : MonoBehaviour {

    public GameObject PayToPopupPrefab;
    public UILabel GoldMoreLabel;
    public UILabel GoldLabel;
    public UILabel TimeTxt;
    public UILabel PriceTxt;
    public UILabel oldPriceTxt;
    public UILabel ItemWorth;
    public UnityEngine.GameObject ItemParents;
    public UITexture Meinv;
    public S2CPayReward _curPayReward;

    //提示标题
    public UILabel Title;
    
    // 一个模版
    private GameObject ItemListPrefab;

    private UIScrollView sView;

    private Product_Pay payItemInfo;

    /// <summary>
    /// Seconds left on the offer; it is counted down only while bol is true.
    /// </summary>
    private double Times;
    private string TimeStr;

    private bool bol;

    List<PBChargeActivity> ChargeActivity = new List<PBChargeActivity>();
    List<PBReward> Reward = new List<PBReward>();

    private List<GameObject> itemList = new List<GameObject>();

    void OnEnable () {

    }
    void OnDisable () {
    }

    void Awake () {
        // Loaded in Awake so the template exists before PayGetChargeActivityResp creates reward
        // rows.
        ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/PayRewardUISuccessList",false,true,true);
    }

    void Start () {
    }

    void Update () {
        // The close check truncates Times, so the popup closes once less than one second remains;
        // for example, 0.8 truncates to 0.
        if (bol) {
            Times -= RealTime.deltaTime;

            TimeStr = DateTimeExtend.ToSmartTimeFormatString((int)Times);
            TimeTxt.text = string.Format(ExlDataMgr.GetText(2905), TimeStr);//2905 第一时间关注第一时间获得物品的机会剩余{0}

            if ((int)Times == 0) {
                Btn_ClickClosePayToPopup();
            }
        }
    }

    public void PayGetChargeActivityResp (S2CPayReward payReward, string price) {

        string oldprice = string.Empty;
        // The reward is stored before the null check, so a null reward replaces the current one
        // and leaves the labels unchanged.
        _curPayReward = payReward;
        if (payReward == null) {
            return;
        }
        payItemInfo = Game.PayMsg.getProductItem(payReward.goodsId);
        PriceTxt.text = price.ToString();
        //礼包的结束时间（礼包倒计时）
        long endDates = long.Parse(PayAcvitityList.endDateSeconds(payReward.rewardTs));
        //读取总的当前时间
        long xDates = long.Parse(PayAcvitityList.xDateSeconds());
        // All times here are in seconds: endDates is the offer end, xDates the current time and
        // StartDates the reward's own start. hours converts rewardHour to seconds, so 2 becomes
        // 7200.
        long StartDates = long.Parse(PayAcvitityList.endDateSeconds(payReward.startingTime));
        //活动可用时间
        long hours = payReward.rewardHour * 3600;
        //去除价格中的符号
        for (int i = 0; i < PriceTxt.text.Length; i++) {
            // Digits (codes 48 to 57) and '.' (46) are skipped and every other character is kept,
            // so oldprice collects the currency text around the number; "$4.99" gives "$".
            int str = PriceTxt.text[i];
            if ((str >= 48 && str <= 57) || str == 46) { //全角半角的小数点
                continue;
            }
            oldprice = oldprice + PriceTxt.text[i];
        }

        // Without a store product, the original price is pay times payShould, so "4.99" and "2"
        // give 9.98. With one, GetPrice() is multiplied by payShould and divided by 1,000,000, so
        // 4990000 and 2 also give 9.98. Both parse with the invariant culture, so '.' is the
        // decimal separator on any device locale.
        if (payItemInfo == null) {//假数据测试
                float nowPrice = float.Parse(payReward.pay, System.Globalization.CultureInfo.InvariantCulture);
                float getOutPrice = float.Parse(payReward.payShould, System.Globalization.CultureInfo.InvariantCulture);
            oldPriceTxt.text = oldprice + string.Format("{0:f2}", nowPrice * getOutPrice);
        } else {
            //原价  是 价格为${0}美金   {0:f2}保留两位小数
            oldPriceTxt.text = oldprice + string.Format("{0:f2}", payItemInfo.GetPrice() * float.Parse(payReward.payShould, System.Globalization.CultureInfo.InvariantCulture) / 1000000);
        }
        //时间计算 在 主界面显示
        int TimesType = payReward.rewardCnd;
        //礼包提示方式 0 购买等级礼包提示活动
        if (TimesType == 0) {
            //购买 首冲提示
            Times = double.Parse(PayAcvitityList.endDateSeconds(payReward.rewardTs)) - double.Parse(PayAcvitityList.xDateSeconds());
        } else {
            // For a nonzero rewardCnd the countdown ends at whichever comes first: the start plus
            // rewardHour hours, or endDates. For example, start 1000, 2 hours and end 9000 give
            // 8200 minus now. A rewardCnd of 0 counts to endDates alone.
            long currentDates = long.Parse(PayAcvitityList.xDateSeconds());
            // In test-buy mode the start time comes from SdkforWin.testRewardGetItem for the
            // reward id, not from store data.
            if (SdkforWin.isTestBuy) {
                int StartTime = SdkforWin.testRewardGetItem(payReward.id);
                long activityEndTime = StartTime + hours;
                //判断是下面的时间哪一个结束亏短 ，如果是 活动结束时间是永久的 确定为下面
                if (activityEndTime > endDates) {
                    Times = endDates - xDates;
                } else if (activityEndTime <= endDates) {
                    Times = activityEndTime - xDates;
                }
            } else {
                GUIDebugger.AddDebugString("------Pay_Topopup-----");
                //购买非月卡非尊贵礼包
                Product_Pay itemInfo = Game.PayMsg.getProductItem(payReward.goodsId);
                // Without store data, the reward's own starting time is used.
                long StartTimes = itemInfo != null ? itemInfo.GetCND_Start_time() : StartDates;

                long activityEndTime = StartTimes + hours;
                //判断是下面的时间哪一个结束亏短 ，如果是 活动结束时间是永久的 确定为下面
                if (activityEndTime > endDates) {
                    Times = endDates - xDates;
                } else if (activityEndTime <= endDates) {
                    Times = activityEndTime - xDates;
                }
            }
        }

        // Setting bol only after Times is computed keeps Update from counting down a stale value.
        bol = true;
        GoldLabel.text = payReward.getgold.ToString();
        // 标题
        Title.text = ExlDataMgr.GetTranslation(payReward.heading);
        CreateGoldPackage(payReward.reward);
    }

    //底图
    private void SetTextureLocation (int bgp) {
        // Each of bgp 0, 1 and 2 places Meinv at its own fixed position, sets its own texture and
        // resizes it to the texture's pixel size. Any other value leaves Meinv as it was.
        if (bgp == 0) {
            Meinv.gameObject.transform.localPosition = new Vector3(-157.2f, 233, 0);
            Meinv.mainTexture = GameAssetCache.LoadTexture("Textures/SimpleTexture/CZ-meinv") as Texture;
            Meinv.MakePixelPerfect();
        }else if (bgp == 1) {
            Meinv.gameObject.transform.localPosition = new Vector3(-133.5f, 338.9f, 0);
            Meinv.mainTexture = GameAssetCache.LoadTexture("Textures/SimpleTexture/CZ-chengshi")as Texture;
            Meinv.MakePixelPerfect();
        }else if (bgp == 2) {
            Meinv.gameObject.transform.localPosition = new Vector3(-145, 297, 0);
            Meinv.mainTexture = GameAssetCache.LoadTexture("Textures/SimpleTexture/CZ-qishi") as Texture;
            Meinv.MakePixelPerfect();
        }
    }

    //创建物品列表
    private void CreateGoldPackage (string Reward) {
        // Reward is split on commas into id:count entries, one row each. For example,
        // "101:5,202:1" makes rows named PayPackage101 and PayPackage202, each given its own
        // entry. An empty string still yields one entry.
        string[] reward_ary = Reward.Split(',');
        foreach (string reward_item in reward_ary) {
            GameObject obj = NGUITools.AddChild(this.ItemParents, this.ItemListPrefab);
            obj.name = "PayPackage" + string.Format("{0:d3}", reward_item.Split(':')[0]);
            this.itemList.Add(obj);
            UIDragScrollView m_DragScroll = obj.GetComponent<UIDragScrollView>();
            sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
            m_DragScroll.scrollView = sView;
            Paypackage_info script = obj.GetComponent<Paypackage_info>();
            script.InitItemList(reward_item);
        }
        // The table is repositioned once all rows exist, and the scroll view is reset to its
        // start.
        this.ItemParents.GetComponent<UITable>().Reposition();
        sView.ResetPosition();
    }

    //暂时没用到
    private void showfaerie () {
        // Adds a single row named ZZZZPayPackage and lets Paypackage_info.showfaerie fill it.
        GameObject obj = NGUITools.AddChild(this.ItemParents, this.ItemListPrefab);
        obj.name = "ZZZZPayPackage";
        this.itemList.Add(obj);
        UIDragScrollView m_DragScroll = obj.GetComponent<UIDragScrollView>();
        sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        m_DragScroll.scrollView = sView;
        Paypackage_info script = obj.GetComponent<Paypackage_info>();
        script.showfaerie();
        this.ItemParents.GetComponent<UITable>().Reposition();
        sView.ResetPosition();
    }

    public void Btn_pay () {
        // The store product ID is preferred; without store data, the reward's goodsId is sent
        // instead.
        if (payItemInfo != null) {
            SdkforWin.ThroughArgs(payItemInfo.GetProductID());
        } else {
            SdkforWin.ThroughArgs(_curPayReward.goodsId);
        }
    }

    public void Btn_ClickClosePayToPopup () {
        // Closes through CloseWindows(null) only when PayToPopupPrefab is assigned; Update also
        // calls this when the countdown runs out.
        if (PayToPopupPrefab != null) {
            WorldUIMain.Instance.CloseWindows(null);
        }
    }
}
