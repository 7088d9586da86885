/*
 * Shows one item row in the march item panel: its localized name, description, icon, and either
 * the owned count or a gold price. One of the two Init methods fills the row and picks a mode.
 * Owned items are used, either through a caller-supplied callback or a use request to the server;
 * missing items are bought first. When the recall Init is given a march, Update tracks that
 * march's current position every frame, and a click sends a recall from that point instead. Server
 * events for item updates and this player's march changes can destroy the row or close the panel.
 */
using UnityEngine;
using net_pb;

public class ItemSingle : MonoBehaviour 
{
	public int ItemId=0;
	public GameObject Bg;
	public UILabel Title;
	public UILabel ItemName;
	public UILabel ItemDec;
	public UILabel ItemNum;
	public UILabel ItemBtnLab;
	public UILabel CostNum;
	public UITexture ItemIcon;
	public UITexture IconBack;
	public GameObject ItemPanel;

	public UIButton ItemBtn;
	public UISprite ItemBtnBgSpr;
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    public bool _CloseBtnVis = true;

    /// <summary>
    /// Gold price from the item table's Cost column; set only when the player owns none of the
    /// item.
    /// </summary>
    private int GoldCost;
    /// <summary>
    /// True only while a march set by InitItemSingleByRecall is being tracked. It switches Update
    /// on and turns ClickUseItem into a recall request.
    /// </summary>
    private bool isUpdate;
    private PBMarchInfo march;
    private WorldUnit landPos;
    /// <summary>
    /// Last interpolated march position, in pixel space; landPos is the same point in land
    /// coordinates. Both are sent with the recall request.
    /// </summary>
    private Vector3 pixelPos;
    private WorldMarchMgr marchMgr;
    private WorldUnit start;
    private WorldUnit end;
    private Vector3 position1;
    private Vector3 position2;
    private float per;

    /// <summary>
    /// 0 when the item is owned, 1 when it must be bought with GoldCost.
    /// </summary>
    private int ItemState;
	/// <summary>
	/// Callbacks stack with +=, so each Init call that passes a function adds another subscriber,
	/// and all of them run on use.
	/// </summary>
	private ItemUseFunction ItemFunctionEvt;
	/// <summary>
	/// Caller-supplied object passed unchanged to every ItemFunctionEvt callback.
	/// </summary>
	private object UserDatas;
    public delegate void ItemUseFunction(object msg);
    void Start()
    {
		// The ItemUpdate subscription is added in OnEnable and removed in OnDisable.
    }
    /// <summary>
    /// Estimates where the tracked march is now by linear interpolation between its origin and
    /// target pixel positions.
    /// </summary>
    void Update()
    {
        if (isUpdate)
        {
            // A null march or a zero targetTime ends tracking for good, which also stops the
            // division by zero at the ratio below.
            if (march == null)
            {
                isUpdate = false;
                return;
            }
            start = World.TransformLandToPixel(march.origin.x, march.origin.y);
            end = World.TransformLandToPixel(march.target.x, march.target.y);
            // Origin points are lifted 64 pixels; the end point gets the same lift only for the
            // march types listed below.
            start.y += 64;
            if (march.marchType == (int)net_pb.PBMarchType.MARCH_TYPE_ATTACK ||
                                    march.marchType == (int)net_pb.PBMarchType.MARCH_TYPE_CRYSTAL ||
                                    march.marchType == (int)net_pb.PBMarchType.MARCH_TYPE_MONSTER ||
								    march.marchType == (int)net_pb.PBMarchType.MARCH_TYPE_EXPORE ||
								    march.marchType == (int)net_pb.PBMarchType.MARCH_TYPE_COLLECTION ||
								    march.marchType == (int)net_pb.PBMarchType.MARCH_TYPE_LOOT_RESOURCE ||
								    march.marchType == (int)net_pb.PBMarchType.MARCH_TYPE_LOOT_MONSTER ||
                                    march.marchType == (int)net_pb.PBMarchType.MARCH_TYPE_GACHA_MARCH)
            {
                end.y += 64;
            }
            if (march.targetTime == 0.0f)
            {
                isUpdate = false;
                return;
            }
            position1 = new Vector3(start.x, start.y, -200);
            position2 = new Vector3(end.x, end.y, -200);

            // Fraction of the trip done. For example, curTime 30 and targetTime 120 give per 0.25,
            // a quarter of the way from origin to target. Vector3.Lerp clamps per to the 0..1
            // range.
            per = (float)march.curTime / (float)march.targetTime;
            pixelPos = Vector3.Lerp(position1, position2, per);
            landPos = World.TransformPixelToLand((int)pixelPos.x, (int)pixelPos.y);
        }
    }
    /// <summary>
    /// Subscriptions are paired with OnDisable so a disabled or destroyed row no longer receives
    /// item or march events.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
		Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
    }

    void OnDisable()
    {
		Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
    }
    /// <summary>
    /// Reacts only to march changes of the local player's role.
    /// </summary>
    void Instance_S2CPlayerMarchChangeEvt(net_pb.PBMarchInfo info)
    {
        if (info.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            panduan(info);
        }
    }
    /// <summary>
    /// Ignores updates for marches still running (except collection and return marches) and for
    /// dying or dead marches. Any other change to the march shown in WorldMarchItemUI closes the
    /// panel.
    /// </summary>
    private void panduan(PBMarchInfo march)
    {
        if ((march.state == (int)net_pb.PBMARCHSTATE.MARCH_STATE_RUN && march.marchType != (int)net_pb.PBMarchType.MARCH_TYPE_COLLECTION && march.marchType != (int)net_pb.PBMarchType.MARCH_TYPE_BACK) ||
             march.state == (int)net_pb.PBMARCHSTATE.MARCH_STATE_TODIE ||
             march.state == (int)net_pb.PBMARCHSTATE.MARCH_STATE_DIE)
        {
            return;
        }
        if (WorldMarchItemUI.MarchID == march.marchId)
        {
            WorldUIMain.Instance.CloseUIWindow((int)WorldUIPanel.MarchItemPanel);
        }
    }
	/// <summary>
	/// The row removes itself when the server reports a change to its item, so the panel cannot
	/// keep a stale count.
	/// </summary>
	private void ItemS2CUpdate(int itemUpdateId)
    {
        if (itemUpdateId == ItemId)
        {
            GameObject.Destroy(this.gameObject);
        }
    }
	private void InitFunction(ItemUseFunction function)
    {
        if (function != null)
        {
			ItemFunctionEvt += function;
        }
    }
	/// <summary>
	/// Handles the button in three ways: recall mode, a caller callback, or direct server use or
	/// purchase.
	/// </summary>
	private void ClickUseItem()
    {
        if (!isUpdate)
        {
            if (ItemFunctionEvt != null)
            {
                // Bg is visible only when the item is not owned, so the callback path buys the
                // item before it is used.
                if (Bg.activeSelf)
                {
                    // When this role-data entry is nonzero, a confirmation with the formatted gold
                    // price appears first, and BuyAndUse runs only from its confirm callback.
                    if (Singleton<Game>.Instance.RoleData[(int)PBRoleInfoTag.ROLE_INFO_BUY_ITEM_WITHOUT_CONFIRM] != 0)
                    {
						MessageCase msgCase = new MessageCase();
                        msgCase.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, BuyAndUse, null, null, null);
                    }
                    else
                    {
                        BuyAndUse(null);
                    }
				}
				else
				{
					// Owned item: the callback does the work, and the panel closes only for the
					// four listed item ids.
					ItemFunctionEvt(UserDatas);
					//反开战的页面要关闭
					if (ItemId == (int)MonsterType.TYPE_SILENCE||
						ItemId == (int)MonsterType.TYPE_BLOOD ||
						ItemId == (int)MonsterType.TYPE_BLIND ||
						ItemId == (int)MonsterType.TYPE_NUMB)
					{
                        WorldUIMain.Instance.CloseUIWindow((int)WorldUIPanel.MarchItemPanel);
					}
				}
                // Returns so the shared panel close at the end is skipped; each callback path
                // decides for itself whether to close.
                return;
            }
            else
            {
                // With no callback, an owned item is sent as a use of quantity 1 behind a short
                // loading overlay, then falls through to the panel close.
                if (ItemState == 0)
                {
                    LittleLoading.Open(Consts.c_LittleLoadingTime);
                    GameSendMsg.C2SItemUSe(ItemId, 1);
                }
                else
                {
                    // Gold is checked here, before any confirmation. The callback purchase path
                    // above does no such check.
                    if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage((int)CostActionResult.ACTION_RESULT_GOLD_NOT_ENOUGH);
                        WorldUIMain.Instance.CloseUIWindow((int)WorldUIPanel.MarchItemPanel);
                        return;
                    }
                    if (Singleton<Game>.Instance.RoleData[(int)PBRoleInfoTag.ROLE_INFO_BUY_ITEM_WITHOUT_CONFIRM] != 0)
                    {
						MessageCase msgCase = new MessageCase();
                        msgCase.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, ClickBuyItem2, null, null, null);
                    }
                    else
                    {
                        ClickBuyItem2(null);
                    }
                    return;
                }
            }
        }
        else
        {
            // Recall mode: sends the march id with the position last computed by Update.
            GameSendMsg.C2SRecall(march.marchId, landPos.x, landPos.y, pixelPos.x, pixelPos.y);
            WorldUnit u1 = World.TransformLandToUnit(landPos.x, landPos.y);
            WorldUnit u2 = World.TransformUnitToViewUnit(u1.x, u1.y);
        }
        WorldUIMain.Instance.CloseUIWindow((int)WorldUIPanel.MarchItemPanel);
    }
    /// <summary>
    /// Buy-only path, with no callback. It sends the purchase and closes the panel, without waiting
    /// for the reply.
    /// </summary>
    void ClickBuyItem2(object obj)
    {
        LittleLoading.Open(Consts.c_LittleLoadingTime);
        GameSendMsg.C2SItemBuy(ItemId);
        WorldUIMain.Instance.CloseUIWindow((int)WorldUIPanel.MarchItemPanel);
    }
	/// <summary>
	/// Runs the callbacks after the purchase confirmation, or right away. Compared with the owned
	/// path, one more id (the repair kit) also closes the panel here.
	/// </summary>
	private void BuyAndUse(object obj)
    {
		ItemFunctionEvt(UserDatas);
		//反开战的页面要关闭
		if (ItemId == (int)MonsterType.TYPE_SILENCE||
			ItemId == (int)MonsterType.TYPE_BLOOD ||
			ItemId == (int)MonsterType.TYPE_BLIND ||
			ItemId == (int)MonsterType.TYPE_NUMB || 
			ItemId == (int)PublicIdentification.Item_Repair_Kit)
		{
            WorldUIMain.Instance.CloseUIWindow((int)WorldUIPanel.MarchItemPanel);
		}
    }

    /// <summary>
    /// Call before the row is used. State and SiginDesc are not read here.
    /// </summary>
    public void InitItemSingle(int itemId, ItemUseFunction function = null, object userData = null, string titleLab = "Use Item", int State = 0, string SiginDesc = Consts.mConst_Target_Text)
	{
		UserDatas = userData;
        InitFunction(function);
        // The default title "Use Item" is swapped for localized text 1714; any other title is
        // shown unchanged.
        if (titleLab.Equals("Use Item"))
        {
            Title.text = ExlDataMgr.GetText(1714);
        }
        else
        {
            Title.text = titleLab;
        }
        // Resets the row to the owned look; InitItemCount switches it back to buy mode if the
        // player has none.
        Bg.SetActive(false);
        SetBtn(false);
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        // An unknown item id leaves the labels, icon and ItemId from the previous setup in place.
        if (row != null)
        {
            // ItemId comes from the table row, not from the argument.
            ItemId = (int)(row.GetRowField(ExlField_Item.ItemID));
            ItemName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
            string desc = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
            // A translated description equal to Consts.CharNum0 is shown as an empty label.
            if (desc == Consts.CharNum0)
            {
                ItemDec.text = string.Empty;
            }
            else
            {
                ItemDec.text = desc;
            }
            string iconName = ExlField_Item.GetItemRes(ItemId);
            ItemIcon.mainTexture = GameAssetCache.LoadPrefab(iconName) as Texture;
            InitItemCount(row);
        }
    }

    /// <summary>
    /// Shows a quality background only for sellable items whose quality is not
    /// PublicIdentification.VipItemNum.
    /// </summary>
    private void Showback(int itemId)
    {
        IconBack.gameObject.SetActive(false);
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            int quality = (int)row.GetRowField(ExlField_Item.ItemQuality);
            //可售卖的装备。。。
            if ((int)row.GetRowField(ExlField_Item.IFSell) == 1 && quality != PublicIdentification.VipItemNum)
            {
                // Quality is measured from ITEM_QUALITY_MATERIAL, so quality MATERIAL+3 picks the
                // purple background. Offsets outside 1..5 leave IconBack visible with whatever
                // texture it already had.
                int itemQuality = quality - ((int)InventoryQuality.ITEM_QUALITY_MATERIAL);
                IconBack.gameObject.SetActive(true);
                switch (itemQuality)
                {
                    case 1:
                        IconBack.mainTexture = GameAssetCache.LoadTexture(UIResourcePath.UIPic_VIP_GreenBack);
                        break;

                    case 2:
                        IconBack.mainTexture = GameAssetCache.LoadTexture(UIResourcePath.UIPic_VIP_BlueBack);
                        break;

                    case 3:
                        IconBack.mainTexture = GameAssetCache.LoadTexture(UIResourcePath.UIPic_VIP_PurpleBack);
                        break;

                    case 4:
                        IconBack.mainTexture = GameAssetCache.LoadTexture(UIResourcePath.UIPic_VIP_OrangeBack);
                        break;
                    case 5:
                        IconBack.mainTexture = GameAssetCache.LoadTexture(UIResourcePath.UIPic_VIP_BurningOrange);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Reads the count from the first inventory entry with this id. If there is none, the row
    /// switches to buy mode with the table's price.
    /// </summary>
    private void InitItemCount(ExlRow line)
    {
        ItemState = 0;
        foreach (PBItem item in Game.ItemsMgr.ItemAllList)
        {
            if (item.item_id == ItemId)
            {
                int num = item.num;
                ItemNum.text = num.ToString();
                // Green count text marks an owned item; the button label uses localized text 8.
                ItemNum.color = new Color(61f / 255f, 219f / 255f, 41f / 255f);
                ItemBtnLab.gameObject.SetActive(true);
                ItemBtnLab.text = ExlDataMgr.GetText(8);
                return;
            }
        }
        ItemNum.text = "0";
        ItemNum.color = Color.white;
        ItemBtnLab.gameObject.SetActive(false);
        Bg.SetActive(true);
        SetBtn(true);
        ItemState = 1;
        GoldCost = (int)(line.GetRowField(ExlField_Item.Cost));
        CostNum.text =GameCoinUtil.ToQianFenHaoString(GoldCost);
    }
    //-----回城call back
    public void InitItemSingleByRecall(int itemId, ItemUseFunction function = null, PBMarchInfo march = null,
        object userData = null, string titleLab = "Use Item", int State = 0, string SiginDesc = Consts.mConst_Target_Text)
    {
        UserDatas = userData;
        InitFunction(function);
        if (titleLab.Equals("Use Item"))
        {
            Title.text = ExlDataMgr.GetText(1714);
        }
        else
        {
            Title.text = titleLab;
        }
        Bg.SetActive(false);
        SetBtn(false);
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            ItemId = (int)(row.GetRowField(ExlField_Item.ItemID));
            ItemName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
            string desc = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
            if (desc == Consts.CharNum0)
            {
                ItemDec.text = string.Empty;
            }
            else
            {
                ItemDec.text = desc;
            }
            string iconName = ExlField_Item.GetItemRes(ItemId);
            ItemIcon.mainTexture = GameAssetCache.LoadPrefab(iconName) as Texture;
            InitItemCount(row);
        }
        // A non-null march enables Update tracking and recall-on-click; null turns both off, so a
        // reused row will not recall an old march.
        if (march != null)
        {
            this.march = march;
            isUpdate = true;
        }
        else
        {
            this.march = null;
            isUpdate = false;
        }
    }
    /// <summary>
    /// true gives the buy-styled sprite set, false the use-styled one. All four button states are
    /// set each time, so no sprite is left over from the other mode.
    /// </summary>
    private void SetBtn(bool Buy)
    {
        if (Buy)
        { 
        
            ItemBtn.normalSprite = "TY-ANhuang_da_01";
            ItemBtn.hoverSprite = "TY-ANhuang_da_01";
            ItemBtn.pressedSprite = "TY-ANhuang_da_02";
            ItemBtn.disabledSprite = "TY-ANhuang_da_02";
        }
        else
        {
            
            ItemBtn.normalSprite = "TY-ANlv_da_01";
            ItemBtn.hoverSprite = "TY-ANlv_da_01";
            ItemBtn.pressedSprite = "TY-ANlv_da_02";
            ItemBtn.disabledSprite = "TY-ANlv_da_02";
        }
    }
    /// <summary>
    /// Public wrapper that closes the same march item panel the click paths close.
    /// </summary>
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow((int)WorldUIPanel.MarchItemPanel);
    }
}
