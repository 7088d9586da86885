/*
 * Recharge window that lists purchasable pay rows below an activity area with page dots. Start
 * loads the row template, then Init builds the activity area and InitItem fills the item list from
 * the Pay table. When the SDK pay flag is on, InitItem also filters those rows against the store
 * products. Init ends by calling PayGetChargeActivityResp, which moves the list panel's top anchor
 * down when activities exist so the list sits below them. While enabled, the window handles three
 * Game events: charged-gold changes reread the gold total, month-reward updates rerun Init, and
 * the pay-list event closes the loading indicator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//充值窗口
public class PayUIS : MonoBehaviour {
    public GameObject PayUIPrefab;

    // 显示物品列表面板
    public GameObject ItemParents;
    // 活动区
    public GameObject PayActicityPanpel;
    public UILabel PlayerMoneys;
    //找到下一级显示
    public UILabel GetMoreMoney;
    //金币转换的等级提示
    public UILabel LevelforMoney;
    // 实例化列表
    public GameObject PayListPrefabs;
    public UILabel textLabel;
    public UISlider slider;

    private List<GameObject> itemList = new List<GameObject>();
    // 一个模板 
    private GameObject ItemListPrefab;
    private UIScrollView sView;
    private float slider_index = 0;
    private GameObject obj;
    // 总共的记录 
    private IList buyItemList;

    public PayAcvitityList pal;

    /// <summary>
    /// Assigned in Awake, so the static accessor returns whichever instance woke most recently.
    /// </summary>
    private static PayUIS _Instance;
    public static PayUIS Instance {
        get {
            return _Instance;
        }
    }

    private int moneycount;

    public bool isShowLabel = true;

    /// <summary>
    /// Each subscription here is removed in OnDisable, so the handlers only run while the window is
    /// enabled and re-enabling it does not add them twice.
    /// </summary>
    void OnEnable () {
        Singleton<Game>.Instance.Pay_total_charge_gold += InstancePayTotalChargeGold;
        Singleton<Game>.Instance.InitPayListEvt += initItem;
        Singleton<Game>.Instance.OnS2CMonthRewardEvt += S2CMonthRewardUpdate;
    }

    void OnDisable () {
        Singleton<Game>.Instance.Pay_total_charge_gold -= InstancePayTotalChargeGold;
        Singleton<Game>.Instance.InitPayListEvt -= initItem;
        Singleton<Game>.Instance.OnS2CMonthRewardEvt -= S2CMonthRewardUpdate;
    }

    void S2CMonthRewardUpdate () {
        Init();
    }

    void Awake () {
        _Instance = this;
        //标题
        this.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(2904), ExlField_StrategyId.GetUIToStrategyId("AllianceMainUI"), true);
    }

    void Start () {
        // The scroll view sits on the parent of ItemParents; it is cached before InitItem so each
        // created row can be bound to it.
        sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        // The row template must be loaded before InitItem, because CreatMyItemList instantiates it
        // for every row.
        this.ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/payList",false,true,true);
        //活动区加载
        Init();

        //物品区加载
        InitItem();
    }

    public void Init () {
        GetGoldClientRoleInfo();
        pal = PayActicityPanpel.GetComponent<PayAcvitityList>();
        //清空活动列表点
        if (pal.Activity_change_List != null) {
            // This clear and the clear of Activity_exl_List below make a rerun of Init, such as
            // the one the month-reward handler triggers, start from empty lists instead of
            // appending to the previous entries.
            pal.Activity_change_List.Clear();
        }
        if (pal.Activity_exl_List != null && pal.Activity_exl_List.Count > 0) {
            pal.Activity_exl_List.Clear();
        }

        pal.uiCenterOnChild.Recenter();
        // Old dot objects are destroyed here so the dot row matches the fresh activity count.
        NGUITools.ClearChildren(pal.Activity_changeList.transform);
        //读取活动次数&&顺序
        pal.GetActivityCount();

        // Dots are drawn only for two or more activities; with 0 or 1 the dot row stays empty. One
        // dot is added per activity, and the first one gets a different texture from the rest. For
        // example, three activities give one dot of the first texture and two of the second.
        if (pal.Activity_exl_List.Count > 1) {
            GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/Pay_change",false,true,true);
            for (int i = 0; i < pal.Activity_exl_List.Count; i++) {
                GameObject obj = NGUITools.AddChild(pal.Activity_changeList, prefab);
                if (i == 0) {
                    obj.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan")as Texture;
                }else {
                    obj.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui") as Texture;
                }
                pal.Activity_change_List.Add(obj);
            }

            if (pal.Activity_changeList != null) {
                // The grid is repositioned once, after all dots exist.
                pal.Activity_changeList.GetComponent<UIGrid>().Reposition();
            }
        }

        // Activity content is built after the dots; the list position is then adjusted for whether
        // any activity exists.
        pal.InitPayAcvitityList();
        PayGetChargeActivityResp();
    }

    /// <summary>
    /// Handler for the pay-list event; it only closes the loading indicator.
    /// </summary>
    private void initItem () {
        LittleLoading.Close();
    }

    //更改活动区曾显示活动之后，列表更改开始的位置
    public void PayGetChargeActivityResp () {
        // The list panel's top anchor becomes -585 when any activity exists and -110 otherwise.
        // The label is placed 15 units higher, at -570 or -95. Anchors are reset and updated both
        // before and after the table and scroll view are repositioned, so the panel bounds and the
        // row layout agree with the new offset.
        int count;
        if (pal.Activity_exl_List.Count != 0) {
            count = 0;
            count = -585;
            textLabel.gameObject.SetActive(true);
                                   
            textLabel.transform.localPosition = new Vector3(textLabel.transform.localPosition.x, count + 15, textLabel.transform.localPosition.z);
            PayListPrefabs.GetComponent<UIPanel>().topAnchor.absolute = count;

        } else {
            int oldCount = 0;
            oldCount = -110;
            textLabel.gameObject.SetActive(true);
            textLabel.transform.localPosition = new Vector3(textLabel.transform.localPosition.x, oldCount + 15, textLabel.transform.localPosition.z);
            PayListPrefabs.GetComponent<UIPanel>().topAnchor.absolute = oldCount;
        }
        PayListPrefabs.GetComponent<UIPanel>().ResetAnchors();
        PayListPrefabs.GetComponent<UIPanel>().UpdateAnchors();
        ItemParents.GetComponent<UITable>().Reposition();
        sView.RepositionLate();

        PayListPrefabs.GetComponent<UIPanel>().ResetAnchors();
        PayListPrefabs.GetComponent<UIPanel>().UpdateAnchors();
    }

    /// <summary>
    /// Handler for the charged-gold event; it rereads the total from ClientRoleInfo.
    /// </summary>
    private void InstancePayTotalChargeGold () {
        GetGoldClientRoleInfo();
    }

    void Update () {
        // The slider is overwritten from slider_index every frame, so setting slider.value
        // elsewhere does not last.
        slider.value = slider_index;
    }

    void GetGoldClientRoleInfo () {
        // total_charge_gold is cast to int before it is passed on.
        moneycount = (int)Singleton<Game>.Instance.ClientRoleInfo.total_charge_gold;
        GetGoldForLevel(moneycount);
    }

    void GetGoldForLevel (int goldcount) {
    }

    //初始化物品列表
    private void InitItem () {
        NGUITools.ClearChildren(this.ItemParents.transform);
        //1 月卡 2 破坏者 3 超值礼包 4 体力 5 元宝
        int CType = -1;
        // Only Pay table rows whose DealType equals CType are listed; the legend above maps the
        // values, and 2 is the one chosen here.
        CType = 2;
        GameDebug.Log("===========PayUIS============Deviece dealType=== " + CType, "MyDebug=");
        // With the SDK pay flag set and store products received, a row is listed only if its
        // Goods_ID matches a store product ID. The break stops at the first match, so each table
        // row creates at most one item. Otherwise every row of the chosen DealType is listed. Rows
        // are created in Pay table order.
        if (FunPlus_SDK.isPayUsed && Game.PayMsg.payItemList.Count > 0) {
            for (int payIndex = 0; payIndex < ExlDataMgr.Pay.GetRowCount(); payIndex++) {
                ExlRow obj = ExlDataMgr.Pay.GetRowByIndex(payIndex);
                if (obj != null) {
                    if ((int)obj.GetRowField(ExlField_Pay.DealType) == CType) {
                        for (int i = 0; i < Game.PayMsg.payItemList.Count; i++) {
                            string productID = Game.PayMsg.payItemList[i].GetProductID();
                            if (productID == obj.GetRowField(ExlField_Pay.Goods_ID).ToString()) {
                                CreatMyItemList((int)obj.GetRowField(ExlField_Pay.PayID));
                                break;
                            }
                        }
                    }
                }
            }
        } else {
            for (int payIndex = 0; payIndex < ExlDataMgr.Pay.GetRowCount(); payIndex++) {
                ExlRow obj = ExlDataMgr.Pay.GetRowByIndex(payIndex);
                if (obj != null) {
                    if ((int)obj.GetRowField(ExlField_Pay.DealType) == CType) {
                        CreatMyItemList((int)obj.GetRowField(ExlField_Pay.PayID));
                    }
                }
            }
        }
        // Layout is refreshed after all rows exist, and then the panel anchors are recalculated.
        this.ItemParents.GetComponent<UITable>().Reposition();
        sView.RepositionLate();

        this.PayListPrefabs.GetComponent<UIPanel>().ResetAnchors();
        this.PayListPrefabs.GetComponent<UIPanel>().UpdateAnchors();
    }

    private void CreatMyItemList (int PayId) {
        // Names are zero-padded to four digits, so PayId 37 becomes Pay0037 and compares before
        // Pay0120 as text. Rows with GetLimit equal to 1 are named Pay1000 instead. A row whose
        // button is disabled after InitItemList is renamed Pay9999.
        GameObject obj = NGUITools.AddChild(this.ItemParents, this.ItemListPrefab);
        if (ExlField_Pay.GetLimit(PayId) == 1) {
            obj.name = "Pay" + string.Format("{0:d4}",1000);
        }else {
            obj.name = "Pay" + string.Format("{0:d4}",PayId);
        }
        this.itemList.Add(obj);
        UIDragScrollView m_DragScroll = obj.GetComponent<UIDragScrollView>();
        // Binding each row's drag script to the scroll view lets dragging a row scroll the whole
        // list.
        sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        m_DragScroll.scrollView = sView;
        payInfo script = obj.GetComponent<payInfo>();
        // The button state checked below is read only after InitItemList has set up the row.
        script.InitItemList(PayId);
        if (!script.button.isEnabled) {
            obj.name = "Pay" + string.Format("{0:d4}",9999);
        }       
    }

    public void BtnPayInformation () {
        // Both buttons open their window through WorldUIMain with 0 as the second argument.
        WorldUIMain.Instance.OpenUIWindow("Prefabs/Pay/Pay_Information", 0);
    }

    public void Btn_PayToPopuForWindow () {
        WorldUIMain.Instance.OpenUIWindow("Prefabs/Pay/PayPopupPayUI", 0);
    }
}
