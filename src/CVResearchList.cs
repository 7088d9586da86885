/// <summary>
/// 航母研究列表
/// </summary>
using UnityEngine;
using System;
using net_pb;
using ExcelField;

/// <summary>
/// One carrier entry in the research list. Init fills the cell from a carrier config row and picks
/// the gold-buy or pay layout. Refresh syncs the piece progress from Game.CVMgr. CanReveice sets
/// the free-claim button and its base-level hint. While the cell is enabled, server events keep the
/// claim and exchange state current.
/// </summary>
public class CVResearchList : MonoBehaviour
{
    public UITexture CVHeadTexture;//航母头像
    public UILabel CVNameLabel;//航母名字
    public UISprite CVNameTiaoSpr;//航母条子
    public UISprite CVPinZhiSpr;
    public CVSortSpColor cvResearchBgColor;//航母研究的颜色
    public UISprite CVPinZhiBg;//航母cell的背景
    public UISprite CVPinZhiBgXiao1;//航母cell的背景小框框，品质表达
    public UISprite CVPinZhiBgXiao2;//航母cell的背景小框框，品质表达
    public GameObject GetBuyObj;
    public UILabel RequireLabel;
    public UIButton GetBtn;
    public UILabel GetBtnLabel;
    public UILabel GoldBuyCountLab;

    public GameObject OnlyBuyObj;
    public GameObject OnlyGoldBuyBtn;
    public UILabel OnlyBuyGoldLabel;
    public GameObject PayBuyBtn;
    public UILabel PayBuyBtnLabel;

    public UISlider PatchNumSlider;//碎片数量的进度条
    public UILabel CurPatchNumLabel;//当前碎片的数量
    public GameObject ResearchEffectParent;
    public GameObject ResearchEffect;
    public GameObject GuideTarget;

    private GameObject ResearchEffectPrefab;
    private UISpriteAnimation _UIResearchEffect;

    /// <summary>
    /// Init resets this to 0 so that the next Refresh sees a change and redraws the label and
    /// slider from Game.CVMgr.CVPieceList.
    /// </summary>
    private int curPatchNum = 0;//当前碎片数量

    private string name;//航母名称
    private string detailStr;
    private Texture bannerTexture;

    private int _CVInfoId = -1;
    private int _CVNeedPieceId;//需要的碎片的ID
    private int _CVNeedPieceNum;//需要的碎片的数量

    /// <summary>
    /// Filled from Game.CVMgr in CanReveice. It is used as an index into the comma-separated
    /// BaseLevel list: 0 means the first entry, 1 the second.
    /// </summary>
    private int readyGetCount = 0; //已经领取的次数
    /// <summary>
    /// Total free claims from the config GetNum field. Zero or less hides the level hint and
    /// switches the gold layout to buy-only.
    /// </summary>
    private int canGetCount = 0; //可领取的次数
    private int GoldCost = 0;

    /// <summary>
    /// Gates the piece exchange in OnClick2. Refresh sets it from the piece count. GetCV sets it
    /// true for any infoId without comparing against _CVInfoId. OnClick2 clears it after sending.
    /// </summary>
    private bool isGetThis = false;//是否可以点击领取
    private float CountDown;
    private bool StartCountDown;
    private string GetNeedBaseLv = string.Empty;//领取需要基地等级

    private CVBaseUI cvBase;

    private Product_Pay payItemInfo;


    /// <summary>
    /// Kept so that CanReveice can read BaseLevel and OnClickPayBuyBtn can fall back to Goods_ID.
    /// Both read it without a null check, so they depend on Init having received a row.
    /// </summary>
    ExlRow _line = null;
    /// <summary>
    /// Handlers are attached only while the cell is enabled, and OnDisable detaches them, so hidden
    /// cells do not react to server events.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Game>.Instance.S2CGetCVEvent += GetCV;
        Singleton<Game>.Instance.S2CCVReveiceEvent += CanReveice;
    }
    private void OnDisable()
    {
        Singleton<Game>.Instance.S2CGetCVEvent -= GetCV;
        Singleton<Game>.Instance.S2CCVReveiceEvent -= CanReveice;
    }
    void GetCV(int infoId)
    {

        isGetThis = true;
    }
    /// <summary>
    /// 初始化航母研究列表
    /// </summary>
    /// <param name="line">航母数据</param>
    /// <param name="cvUI">航母研究界面</param>
    public void Init(ExlRow line,CVBaseUI cvUI)
    {
        cvBase = cvUI;
        // Set before the null check, so even a null row clears the progress count.
        curPatchNum = 0;
        if (line != null)
        {
            _line = line;

	        // First product lookup by the row's Goods_ID. The pay branch below may replace it with
	        // a lookup by pay ID.
	        payItemInfo = Game.PayMsg.getProductItem(line.GetRowField(ExlField_CVData.Goods_ID).ToString());
			
			// int.Parse throws a FormatException if a config field is not integer text. Init then
			// stops partway, with the cell only partly filled.
			_CVInfoId = int.Parse( line.GetRowField( ExlField_CVData.CVImageID ).ToString() );//图片ID
            _CVNeedPieceId = int.Parse(line.GetRowField(ExlField_CVData.CVPieceID).ToString());//碎片ID
            _CVNeedPieceNum = int.Parse(line.GetRowField(ExlField_CVData.CVPieceNum).ToString());//碎片数量
            string headTexturePath = line.GetRowField(ExlField_CVData.BodyRes).ToString();
            CVHeadTexture.mainTexture = GameAssetCache.LoadTexture(headTexturePath, false, true, true);//航母头像
            name = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVName).ToString());//航母头像名字的正常显示,ID
            CVNameLabel.text = name;//航母头像名字
            int quality = int.Parse(line.GetRowField(ExlField_CVData.CVQuality).ToString());//品质
            SetLv(quality);//显示品质背景色
            CVNameLabel.color = Game.DockMgr.GetQualityColor(quality);
            CVNameTiaoSpr.color = Game.DockMgr.GetQualityColor(quality);
            detailStr = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVDescription).ToString());//详细的航母描述
            // curPatchNum was just reset to 0, so this always shows an empty bar, for example 0 /
            // 30. Refresh then fills in the real count.
            PatchNumSlider.value = (curPatchNum * 1f) / (_CVNeedPieceNum * 1f);
            CurPatchNumLabel.text = curPatchNum + " / " + _CVNeedPieceNum;
            CurPatchNumLabel.color = new Color(0.8039216f, 0.9411765f, 1);


            // 1 means gold purchase and 2 means real-money payment. Any other value leaves both
            // button groups as they were.
            int buyWay = int.Parse(line.GetRowField(ExlField_CVData.BuyWay).ToString());
            // Must be read before CanReveice is called below, because CanReveice branches on
            // canGetCount.
            canGetCount = int.Parse(line.GetRowField(ExlField_CVData.GetNum).ToString());
            if (buyWay == 1)//设置金币购买可得到次数
            {
                // Kept for OnClickBuyBtn, which compares it against the player's gold before
                // sending the buy request.
                GoldCost = ExlField_CVData.GetReceiveCVPriceGold(_CVInfoId);
                // Called with this cell's own id, so it passes the id filter and sets the claim
                // button and level hint straight away, without waiting for a server event.
                CanReveice(_CVInfoId);
                
                    // With free claims left, the combined claim-and-buy group is shown. Otherwise
                    // only the gold-buy button is shown.
                    if (canGetCount > 0)
                    {
                        GetBuyObj.SetActive(true);
                        OnlyBuyObj.SetActive(false);
                        GoldBuyCountLab.text = ExlField_CVData.GetReceiveCVPrice(_CVInfoId);
                    }
                    else
                    {
                        RequireLabel.gameObject.SetActive(false);
                        GetBuyObj.SetActive(false);
                        OnlyBuyObj.SetActive(true);
                        OnlyGoldBuyBtn.SetActive(true);
                        OnlyBuyGoldLabel.text = ExlField_CVData.GetReceiveCVPrice(_CVInfoId);
                        PayBuyBtn.SetActive(false);
                    }
            }
            else if (buyWay == 2)//支付模式
            {
                RequireLabel.gameObject.SetActive(false);
                GetBuyObj.SetActive(false);
                OnlyBuyObj.SetActive(true);
                OnlyGoldBuyBtn.SetActive(false);
                PayBuyBtn.SetActive(true);
                // When the pay SDK is active, the price comes from the store product found by the
                // carrier's pay ID. If no product is found, or the SDK is off, the config price
                // text is used.
                if (FunPlus_SDK.isPayUsed)
                {
                    payItemInfo = Game.PayMsg.getProductItem(ExlField_CVData.GetPayIDbyCVID(_CVInfoId));
                    if (payItemInfo != null)
                    {
                        PayBuyBtnLabel.text = payItemInfo.GetPrice_amount_micros();
                    }
                    else
                    {
                        PayBuyBtnLabel.text = ExlField_CVData.GetReceiveCVPrice(_CVInfoId);
                    }
                }
                else
                {
                    PayBuyBtnLabel.text = ExlField_CVData.GetReceiveCVPrice(_CVInfoId);
                }
            }

            // Cleared before Refresh. If the piece id is missing from CVPieceList, or its count is
            // 0, Refresh changes nothing and the flag stays false.
            isGetThis = false;

            Refresh();
        }
    }
    /// <summary>
    /// 某航母可领取次数
    /// </summary>
    void CanReveice(int infoId)
    {
        // Runs before the id filter, so a response for any carrier closes the loading overlay
        // opened by OnClickGetBtn.
        LittleLoading.Close();
        // Every cell receives this event; only the cell whose image ID matches reacts.
        if (this._CVInfoId != infoId)
            return;

        RequireLabel.gameObject.SetActive(false);

        readyGetCount = Game.CVMgr.GetCVReceiveCount(infoId);
        // BaseLevel holds one required base level per claim, in order, for example "5,10". The
        // split parts are parsed only in the branches that need them.
        string[] splitStr = _line.GetRowField(ExlField_CVData.BaseLevel).ToString().Split(',');
        int requireLv = 0;
        if (canGetCount > 0)
        {
            bool canSee = false;
            // The player's building with id 1 supplies the level compared against each
            // requirement.
            int curCenterLv = Game.CityMgr.GetBuildingInfoById(1).level;
            // The button starts disabled and grey. Only the branches below that pass both the
            // level check and the remaining-claims check enable it.
            GetBtn.isEnabled = false;
            GetBtnLabel.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);

            // Nothing claimed yet, so the first level applies. For example, with "5,10", level 7
            // and canGetCount 2: requireLv is 5, 2 - 0 > 0, and the button is enabled.
            if (readyGetCount == 0)
            {
                requireLv = int.Parse(splitStr[0]);
                if (curCenterLv >= requireLv)
                {
                    if (canGetCount - readyGetCount <= 0)
                    {
                        GetBtn.isEnabled = false;
                        GetBtnLabel.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
                    }
                    else
                    {
                        GetBtn.isEnabled = true;
                        GetBtnLabel.color = Color.white;
                    }
                }
                canSee = true;
            }
            else if (readyGetCount == 1)
            {
                // requireLv is still 0 here, so this check passes for any non-negative level. The
                // real requirement is picked next from canGetCount.
                if (curCenterLv >= requireLv)
                {
                    canSee = true;
                    // With one claim in total, the requirement stays the first level and the
                    // remaining-claims check keeps the button disabled. With two, the second level
                    // applies. For example, "5,10" at level 7 gives requireLv 10, so the button
                    // stays disabled and the hint shows 10.
                    if (canGetCount == 1)
                    {
                        requireLv = int.Parse(splitStr[0]);
                    }
                    else if (canGetCount == 2)
                    {
                        requireLv = int.Parse(splitStr[1]);
                    }
                    if (curCenterLv >= requireLv)
                    {
                        if (canGetCount - readyGetCount <= 0)
                        {
                            GetBtn.isEnabled = false;
                            GetBtnLabel.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
                        }
                        else
                        {
                            GetBtn.isEnabled = true;
                            GetBtnLabel.color = Color.white;
                        }
                    }
                }
            }
            else if (readyGetCount == 2)
            {
                // Two claims used. The button stays disabled, canSee stays false, so the hint is
                // hidden.
                if (curCenterLv >= requireLv)
                {
                    GetBtnLabel.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
                    GetBtn.isEnabled = false;
                }
            }
            else
            {
                RequireLabel.gameObject.SetActive(false);
            }

            if (canSee)
            {
                RequireLabel.gameObject.SetActive(true);
            }
            else
            {
                RequireLabel.gameObject.SetActive(false);
            }
            // The text is set even when the label is hidden. It shows the level the branches above
            // chose, or 0 if none was chosen.
            RequireLabel.text = string.Format(ExlDataMgr.GetText(5055), requireLv);
            
        }
        else
        {
            RequireLabel.gameObject.SetActive(false);
        }
    }

    public void Refresh()
    {
        // Only the entry whose key is this cell's piece id is used. UI changes happen only when
        // its count differs from the cached one.
        foreach (var pair in Game.CVMgr.CVPieceList)
        {
            if (pair.Key == _CVNeedPieceId)
            {
                if (curPatchNum != pair.Value)
                {
                    curPatchNum = pair.Value;
                    CurPatchNumLabel.text = curPatchNum + " / " + _CVNeedPieceNum;
                    // Example with 30 pieces needed: 45 owned gives a full green bar and enables
                    // the exchange, and 12 owned gives 12 / 30 = 0.4 in white.
                    if (curPatchNum >= _CVNeedPieceNum)
                    {
                        isGetThis = true;
                        PatchNumSlider.value = 1;
                        CurPatchNumLabel.color = Color.green;
                    }
                    else
                    {
                        isGetThis = false;
                        PatchNumSlider.value = (curPatchNum * 1f) / (_CVNeedPieceNum * 1f);
                        CurPatchNumLabel.color = Color.white;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Created once, then cached. Returns null if no parent is assigned. The prefab is loaded only
    /// on the first call.
    /// </summary>
    private UISpriteAnimation GetResearchEffect()
    {
        if (null != _UIResearchEffect)
        {
            return _UIResearchEffect;
        }

        if (ResearchEffectParent == null)
        {
            return null;
        }

        if (ResearchEffectPrefab == null)
        {
            ResearchEffectPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVStrongEffect", false, true, true) as GameObject;
        }

        GameObject go = NGUITools.AddChild(ResearchEffectParent, ResearchEffectPrefab);//强化特效
        // The prefab's own local offset, rotation and scale are copied onto the new child, so it
        // keeps the layout set in the prefab.
        go.transform.localPosition = ResearchEffectPrefab.transform.localPosition;
        go.transform.localRotation = ResearchEffectPrefab.transform.localRotation;
        go.transform.localScale = ResearchEffectPrefab.transform.localScale;
        _UIResearchEffect = go.GetComponent<UISpriteAnimation>();
        return _UIResearchEffect;
    }
    /// <summary>
    /// Colors the cell background and the two quality frames. A quality outside the five listed
    /// cases leaves the current colors unchanged.
    /// </summary>
    void SetLv(int quality)
    {
        switch (quality)
        {
            case (int)ExcelField.CVPinZhi.LVL_WHITE:
                CVPinZhiBg.color = Color.white;
                cvResearchBgColor.SetPinColor(Color.white);
                cvResearchBgColor.SetDiColor(Color.white);
                break;
            case (int)ExcelField.CVPinZhi.LVL_GREEN:
                CVPinZhiBg.color = new Color(44f / 255f, 77f / 255f, 32f / 255f);
                cvResearchBgColor.SetPinColor(new Color(109f / 255f, 246f / 255f, 60f / 255f));
                cvResearchBgColor.SetDiColor(new Color(99f / 255f, 219f / 255f, 52f / 255f));
                break;
            case (int)ExcelField.CVPinZhi.LVL_BLUE:
                CVPinZhiBg.color = new Color(38f / 255f, 68 / 255f, 96f / 255f);
                cvResearchBgColor.SetPinColor(new Color(105f / 255f, 200f / 255f, 246f / 255f));
                cvResearchBgColor.SetDiColor(new Color(15f / 255f, 146f / 255f, 255f / 255f));
                break;
            case (int)ExcelField.CVPinZhi.LVL_PURPLE:
                CVPinZhiBg.color = new Color(95f / 255f, 53f / 255f, 94f / 255f);
                cvResearchBgColor.SetPinColor(new Color(243f / 255f, 105f / 255f, 246f / 255f));
                cvResearchBgColor.SetDiColor(new Color(1, 68f / 255f, 250f / 255f));
                break;
            case (int)ExcelField.CVPinZhi.LVL_GOLD:
                CVPinZhiBg.color = new Color(144f / 255f, 51 / 255f, 0);
                cvResearchBgColor.SetPinColor(new Color(1, 142 / 255f, 0));
                cvResearchBgColor.SetDiColor(new Color(214f / 255f, 66f / 255f, 0));
                break;
        }
    }
    public void OnClickGetBtn()
    {
        // The overlay stays up until a receive event reaches CanReveice, which closes it.
        LittleLoading.Open(10);
        GameSendMsg.C2SGetCV(_CVInfoId);
    }
    public void OnClickBuyBtn()
    {
        // Not enough gold pushes a message and sends nothing.
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
        }
        else
        {
            // A non-zero RoleData entry 209 shows a confirmation with the cost formatted with
            // thousands separators. The purchase runs from its callback. A zero entry buys
            // straight away.
            if (Singleton<Game>.Instance.RoleData[209] != 0)
            {
                MessageCase mc = new MessageCase();
                mc.Show(String.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, OnClickBuyBtn2);
            }
            else
            {
                OnClickBuyBtn2(null);
            }
        }
    }
    void OnClickBuyBtn2(object obj)
    {
        LittleLoading.Open(10);
        GameSendMsg.C2SBuyCV(_CVInfoId);
    }
    public void OnClickPayBuyBtn()
    {
        // Prefers the product found in Init. Otherwise the raw Goods_ID from the config row is
        // passed to the SDK.
        if (payItemInfo != null)
        {

            SdkforWin.ThroughArgs(payItemInfo.GetProductID());
        }
        else
        {
            SdkforWin.ThroughArgs(_line.GetRowField(ExlField_CVData.Goods_ID).ToString());
        }
    }
    void OnClick2()
    {
        if (isGetThis)
        {
            // -1 is the value before Init received a row. 0 is rejected as well, so no request is
            // sent for either.
            if (_CVInfoId == -1 || _CVInfoId == 0)
            {
                return;
            }
            else
            {
                // The exchange is sent only while the player owns fewer than 20 carriers. At 20 or
                // more, a message is pushed instead.
                if (Game.CVMgr.CVInfoList.Count < 20)
                {
                    LittleLoading.Open(10);
                    GameSendMsg.C2SExchangeCV(_CVInfoId);
                    // Records the requested id on the parent UI before any response arrives.
                    // isGetThis is then cleared, so a second click sends nothing until Refresh or
                    // GetCV sets it again.
                    cvBase.exchangeCVId = _CVInfoId;
                    isGetThis = false;
                }
                else
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-19310);
                }

            }

        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-19304);
        }
    }
    public void ClickWidget()
    {
    }
    /// <summary>
    /// Press shows the description tooltip, offset from this cell. Release hides it through
    /// OnClickCVUp.
    /// </summary>
    public void OnClickCVDown()
    {
        ShowDes(this.detailStr, this.name);
    }
    public void OnClickCVUp()
    {
        HideDes();
    }
    void ShowDes(string des, string cvname)
    {
        DesTipMgr.OnenTip(cvname, des, this.gameObject, new Vector3(-50, -90, 0));

    }

    void HideDes()
    {
        DesTipMgr.CloseTip();
    }
}
