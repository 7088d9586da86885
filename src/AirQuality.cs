/*
 * Builds the quality-upgrade panel for one plane. InitAirQuality reads the plane's AirPlane table
 * row and its PBItem, then fills in the current and next quality badges, the plane count and its
 * gain, the buff icons, the required item and uranium, and the boosted time, and decides whether
 * the advance button is enabled. It stores the item, row and on-carrier flag it receives, so the
 * queue-finish and item-update events subscribed in OnEnable can redraw the panel from the same
 * inputs. Buff icons come from a pool of AirBufferItem instances that is reused across redraws.
 * ClickAdvanceBtn opens the ItemCommon window, asks to pay gold for missing uranium through
 * BuyRes, or sends the quality-up request.
 */
using UnityEngine;

public class AirQuality : MonoBehaviour
{
    public UILabel QuLevelLa;

    public UISprite QuOilSp;

    public GameObject NotFullObj;

    public GameObject FullQuality;

    public UITexture PlaneIcon;

    public UITexture NextIcon;

    public UISprite PlaneBg;

    public UISprite NextBg;

    public UISprite PlaneClass;

    public UISprite NextClass;

    public UILabel ItemNum;

    public UITexture ItemIcon;

    public UISprite ItemBg;

    public UILabel NeedTime;

    public UIButton QualityBtn;

    public UILabel QualityBtnLabel;

    public UILabel AirNum;

    public GameObject AtkBufferParent;

    public GameObject AddBufferParent;

    public GameObject TimeOK;

    public GameObject TimeNo;

    /// <summary>
    /// Set only by InitAirQuality. The event handlers reuse it, so a redraw event that arrives
    /// before the first InitAirQuality call has no row to read.
    /// </summary>
    private ExlRow AirRow;

    private net_pb.PBItem airItem;
    private GameObject BufferItem;
    private bool isOnAC;
    /// <summary>
    /// Gold price of the uranium shortfall. ClickAdvanceBtn computes it before showing the purchase
    /// prompt, and BuyRes compares it with the player's gold when the prompt calls back.
    /// </summary>
    private int costGold;

    private Color Green = new Color(61f / 255f, 219f / 255f, 41f / 255f, 1);

    private Color Red = new Color(194f / 255f, 14f / 255f, 16f / 255f, 1);

    /// <summary>
    /// Pool of buff icon objects under either buff parent. GetFreeBufferItem only adds to it, and
    /// SetBuff deactivates every entry before each redraw.
    /// </summary>
    private System.Collections.Generic.List<GameObject> BuffetItemList = new System.Collections.Generic.List<GameObject>();

    private static bool isCok = true;

    private void Awake()
    {
        // The prefab is loaded once and then cloned by GetFreeBufferItem whenever the pool has no
        // inactive entry.
        this.BufferItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirBufferItem", false, true, true);
    }

    private void OnEnable()
    {
        // Removing a newly built delegate in OnDisable works because C# delegates with the same
        // target and method compare equal. The handlers therefore only fire while the panel is
        // active.
        Singleton<Game>.Instance.QueueTimeFinish += new Game.OnQueueTimeFinish(QueueFinish);

        Singleton<Game>.Instance.QueueTimeUpdate += new Game.OnS2CQueueTimeUpdate(QueueTimeUpdate);

        Singleton<Game>.Instance.ItemUpdate += new Game.OnS2CItemUpdate(freshPanel);
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeFinish -= new Game.OnQueueTimeFinish(QueueFinish);

        Singleton<Game>.Instance.QueueTimeUpdate -= new Game.OnS2CQueueTimeUpdate(QueueTimeUpdate);

        Singleton<Game>.Instance.ItemUpdate -= new Game.OnS2CItemUpdate(freshPanel);
    }

    private void QueueTimeUpdate(net_pb.PBQueueTimeInfo qInfo)
    { }

    /// <summary>
    /// Only the end of the forging queue triggers a redraw. Other queue types are ignored here.
    /// </summary>
    private void QueueFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_FORGING)
        {
            InitAirQuality(airItem, AirRow,isOnAC);
        }
    }
	
	/// <summary>
	/// The item count passed by the event is not used. The whole panel is rebuilt from the stored
	/// plane, row and flag.
	/// </summary>
	public void freshPanel(int num)
	{
		InitAirQuality(airItem, AirRow, isOnAC);
	}

    /// <summary>
    /// Later SetBtn calls override earlier ones, so the order of the checks below decides the final
    /// button state. The upgrade-queue check runs last and can disable the button whatever came
    /// before.
    /// </summary>
    public void InitAirQuality(net_pb.PBItem airItem, ExlRow AirRow, bool isOnAC)
    {
        this.airItem = airItem;

        this.AirRow = AirRow;

        this.isOnAC = isOnAC;

        // Both icons use the same Res field of the current row, so the next-quality preview shows
        // the same plane image.
        PlaneIcon.mainTexture = GameAssetCache.LoadTexture((string)AirRow.GetRowField(ExlField_AirPlane.Res), false, true, true);

        NextIcon.mainTexture = GameAssetCache.LoadTexture((string)AirRow.GetRowField(ExlField_AirPlane.Res), false, true, true);

        int quality = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality);

        int Oil = (int)AirRow.GetRowField(ExlField_AirPlane.NeedUranium);

        // A negative NeedUranium is displayed as 0 rather than as a negative cost.
        if (Oil < 0)
        {
            QuLevelLa.text = "0";
        }
        else
        {
            QuLevelLa.text = GameCoinUtil.ToQianFenHaoString(Oil);
        }

        PlaneClass.spriteName = Game.DockMgr.GetqualityIcon(quality);

        PlaneBg.color = AirItemList.GetqualityLineIcon(quality);

        // Quality 5 is treated as the top grade, the same limit CanQualityUp uses. The next-grade
        // widgets are hidden and the button starts disabled.
        if (quality == 5)
        {
            NotFullObj.SetActive(false);

            FullQuality.SetActive(true);

            SetBtn(false);
        }
        else
        {
            NotFullObj.SetActive(true);

            FullQuality.SetActive(false);

            NextClass.spriteName = Game.DockMgr.GetqualityIcon(quality + 1);

            NextBg.color = AirItemList.GetqualityLineIcon(quality + 1);
        }

        // Plane count for the current plane id at its level. It is compared with the carrier limit
        // and with the next row's count.
        int Num = ExlField_AirPlane.GetAirPlaneNum(airItem.plane.plane_id, airItem.plane.level);

        if (isOnAC)
        {
            // On a carrier the displayed count is capped by the command value for this produce id.
            // A value of 0 is treated as no cap.
            int mprod = Game.CVMgr.GetCommondByAirId(airItem.plane.produce_id);

            // Example: Num 12 and mprod 10 shows 10 in red and no gain. Num 8 and mprod 10 falls
            // through to the normal display.
            if (isOnAC && Num > mprod && mprod != 0)
            {
                AirNum.text = GameCoinUtil.ToQianFenHaoString(mprod);

                AirNum.color = Red;
            }
            else
            {
                AirNum.color = Color.white;

                AirNum.text = GameCoinUtil.ToQianFenHaoString(Num);

                // NextID names the plane row for the next quality. When that row exists, the gain
                // is that row's count at the same level minus the current count.
                int bombID = (int)AirRow.GetRowField(ExlField_AirPlane.NextID);

                ExlRow rowbomb = ExlDataMgr.AirPlane.GetRowById(bombID);

                if (rowbomb != null)
                {
                    int bombNum = ExlField_AirPlane.GetAirPlaneNum(bombID, airItem.plane.level);

                    // [3DDB29] is an NGUI inline colour tag with the same RGB as the Green field.
                    // Example: Num 10 and a next-row count of 12 give "10[3DDB29]+2", so only the
                    // gain is green.
                    AirNum.text = AirNum.text + "[3DDB29]" + "+" + GameCoinUtil.ToQianFenHaoString(bombNum - Num);
                }
            }
        }
        else
        {
            AirNum.color = Color.white;

            AirNum.text = GameCoinUtil.ToQianFenHaoString(Num);

            int bombID = (int)AirRow.GetRowField(ExlField_AirPlane.NextID);

            ExlRow rowbomb = ExlDataMgr.AirPlane.GetRowById(bombID);

            if (rowbomb != null)
            {
                int bombNum = ExlField_AirPlane.GetAirPlaneNum(bombID, airItem.plane.level);

                AirNum.text = AirNum.text + "[3DDB29]" + "+" + GameCoinUtil.ToQianFenHaoString(bombNum - Num);
            }
        }



        // Rebuilds the buff icons from the stored AirRow, so the row must be assigned before this
        // call.
        SetBuff();

        int NeedItemId = (int)AirRow.GetRowField(ExlField_AirPlane.Need_Item);

        int NeedNum = (int)AirRow.GetRowField(ExlField_AirPlane.Item_Num);

        int needTime = (int)AirRow.GetRowField(ExlField_AirPlane.Need_Time);

        if (needTime >= 0)
        {
            // The time is scaled by the total returned by BoostsBufferOnceTotalValue(3), read as
            // parts per 10000, with integer division. Example: needTime 3600 and a total of 2000
            // give 3600*10000/12000 = 3000.
            NeedTime.text = (needTime * 10000 / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(3))).ToSmartTimeFormatString();
        }
        else
        {
            NeedTime.text = "00:00";
        }

        // The owned count comes from GetItemOwnNum, which returns 0 when the item is absent.
        int ItemOWN = GetItemOwnNum(NeedItemId);

        ItemNum.text = ItemOWN + "/" + NeedNum;

        // A shortfall keeps the button enabled, because ClickAdvanceBtn handles it by opening the
        // ItemCommon window. At quality 5 the second check disables the button again.
        if(ItemOWN < NeedNum || quality == 5)
        {
            if (ItemOWN < NeedNum)
            {
                SetBtn(true);
                isCok = false;
                ItemNum.color = Red;
            }

            if (quality == 5)
            {
                SetBtn(false);
            }
        }
        else
        {
            SetBtn(true);

            ItemNum.color = Green;
        }

        // Missing uranium re-enables the button, since ClickAdvanceBtn then offers to pay for the
        // shortfall in gold.
        if(Singleton<Game>.Instance.ClientRoleInfo.uranium < Oil)
        {
            SetBtn(true);

            // The red colour is set after SetBtn because SetBtn resets QuLevelLa to white.
            QuLevelLa.color = new Color(255f / 255, 83f / 255, 83f / 255);
        }

        ItemBg.spriteName = GameAssetCache.GetQualityTipBg(ExlField_Item.GetItemQua(NeedItemId));
        ItemIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_Item.GetItemRes(NeedItemId), false, true, true);

        // Any running QUEUE_UPGRADE_ITEM queue disables the button and shows TimeNo. The early
        // return skips the TimeOK state below.
        foreach(net_pb.PBQueueTimeInfo pb in Game.QueTimeMgr.QueueTimeList)
        {
            if(pb.type == (int)QueueTimeType.QUEUE_UPGRADE_ITEM)
            {
                SetBtn(false);

                TimeOK.SetActive(false);

                TimeNo.SetActive(true);

                return;
            }
        }
        TimeOK.SetActive(true);

        TimeNo.SetActive(false);
    }

    /// <summary>
    /// Returns the num of the first entry in the ShowAirByType(2, 0) list whose item_id matches, or
    /// 0 when none matches. It is static so CanQualityUp can use it without a panel.
    /// </summary>
    private static int GetItemOwnNum(int ItemId)
    {
        System.Collections.Generic.List<net_pb.PBItem> ItemdataList = null;

		ItemdataList = Game.AirPlaneMgr.ShowAirByType(2, 0);

        foreach (net_pb.PBItem it in ItemdataList)
        {
            if (it.item_id == ItemId)
            {
                return it.num;
            }
        }

        return 0;
    }

    /// <summary>
    /// true makes the button clickable and turns the button label, uranium label and uranium sprite
    /// white. false disables the button and greys all three.
    /// </summary>
    private void SetBtn(bool temp)
    {
        if (temp)
        {
            QualityBtn.isEnabled = true;
            QualityBtnLabel.color = new Color(1, 1, 1, 255);
            QuLevelLa.color = new Color(1, 1, 1, 255);
            QuOilSp.color = new Color(1, 1, 1, 255);
        }
        else
        {
            QualityBtn.isEnabled = false;
            QualityBtnLabel.color = Color.gray;
            QuLevelLa.color = Color.gray;
            QuOilSp.color = Color.gray;
        }
    }

    /// <summary>
    /// Running count of buff icons handed out by GetFreeBufferItem during one SetBuff pass. It is
    /// incremented for either parent and drives the grid position.
    /// </summary>
    private int AtkBufferNum = 0;

    private int AddBufferNum = 0;



    /// <summary>
    /// Buff_DataID, Buff_Activate and Buff_Quality are comma lists matched by index. The loop runs
    /// over Buff_Activate, so the other two lists need at least as many entries, and each entry
    /// must parse as an int.
    /// </summary>
    private void SetBuff()
    {
        // Deactivating every pooled icon first lets GetFreeBufferItem reuse them in order for this
        // redraw.
        foreach (GameObject go in this.BuffetItemList)
        {
            go.SetActive(false);
        }

        // Both counters reset so grid positions restart at slot 0 on every redraw.
        AtkBufferNum = 0;
        AddBufferNum = 0;

        string mBuffId = AirRow.GetRowField(ExlField_AirPlane.Buff_DataID).ToString();

        string[] BuffID = mBuffId.Split(',');

        string mBuffActivate = AirRow.GetRowField(ExlField_AirPlane.Buff_Activate).ToString();
        
        string[] BuffActivate = mBuffActivate.Split(',');

        string mBufferValue = AirRow.GetRowField(ExlField_AirPlane.Buff_Quality).ToString();

        string[] BuffValue = mBufferValue.Split(',');

        for (int i = 0; i < BuffActivate.Length;i++)
        {
            // An Activate value of 1 builds the icon with true and zero value and quality, and
            // draws a frame with showKuang. Any other value passes the buff's value from
            // Buff_Quality and the plane's quality instead.
            if(int.Parse(BuffActivate[i]) == 1)
            {
                // GetBufferObjById returning 1 sends the icon under AtkBufferParent. Any other
                // result sends it under AddBufferParent.
                if(ExlField_BuffData.GetBufferObjById(int.Parse(BuffID[i])) == 1)
                {
                    GameObject bufferitem = GetFreeBufferItem(1);

                    // GetFreeBufferItem has already incremented AtkBufferNum, so AtkBufferNum - 1
                    // is the zero-based slot in a three-column grid. Example: the 5th icon has
                    // slot 4, column 1, row 1, which gives (65, -40).
                    bufferitem.transform.localPosition = new Vector3(65 * ((AtkBufferNum - 1) % 3), -((AtkBufferNum - 1) / 3) * 40, 0);

                    AirBufferItem airbuffer = bufferitem.GetComponent<AirBufferItem>();

                    airbuffer.InitAirBufferItem(int.Parse(BuffID[i]), true, 0, true, 0);

                    airbuffer.showKuang(1);

                }
                else
                {
                    GameObject bufferitem = GetFreeBufferItem(2);

                    bufferitem.transform.localPosition = new Vector3(60 * ((AtkBufferNum - 1) % 3), -((AtkBufferNum - 1) / 3) * 40, 0);

                    AirBufferItem airbuffer = bufferitem.GetComponent<AirBufferItem>();

                    airbuffer.InitAirBufferItem(int.Parse(BuffID[i]), true, 0, true, 0);

                    airbuffer.showKuang(2);

                }
            }
            else
            {
                if (ExlField_BuffData.GetBufferObjById(int.Parse(BuffID[i])) == 1)
                {
                    GameObject bufferitem = GetFreeBufferItem(1);

                    bufferitem.transform.localPosition = new Vector3(65 * ((AtkBufferNum - 1) % 3), -((AtkBufferNum - 1) / 3) * 40, 0);

                    AirBufferItem airbuffer = bufferitem.GetComponent<AirBufferItem>();

                    airbuffer.InitAirBufferItem(int.Parse(BuffID[i]), false, int.Parse(BuffValue[i]), true, (int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality));
                }
                else
                {
                    GameObject bufferitem = GetFreeBufferItem(2);

                    bufferitem.transform.localPosition = new Vector3(65 * ((AtkBufferNum - 1) % 3), -((AtkBufferNum - 1) / 3) * 40, 0);

                    AirBufferItem airbuffer = bufferitem.GetComponent<AirBufferItem>();

                    airbuffer.InitAirBufferItem(int.Parse(BuffID[i]), false, int.Parse(BuffValue[i]), true, (int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality));
                }
            }
        }
    }

    /// <summary>
    /// Returns the first inactive pooled object, reactivated and reparented under the parent chosen
    /// by type (1 for attack, anything else for add). If none is free, it clones the prefab under
    /// that parent and adds the clone to the pool. Either path increments AtkBufferNum.
    /// </summary>
    private GameObject GetFreeBufferItem(int type)
    {
        GameObject newItem = null;

        foreach (GameObject go in this.BuffetItemList)
        {
            if(!go.activeSelf)
            {
                go.SetActive(true);

                if (type == 1)
                {
                    // Reparenting is needed because a pooled object may last have been used under
                    // the other parent.
                    go.transform.parent = AtkBufferParent.transform;

                    AtkBufferNum++;
                }
                else
                {
                    go.transform.parent = AddBufferParent.transform;

                    AtkBufferNum++;
                }

                return go;
            }
        }

        if (type == 1)
        {
            newItem = NGUITools.AddChild(AtkBufferParent, this.BufferItem);

            AtkBufferNum++;
        }
        else
        {
            newItem = NGUITools.AddChild(AddBufferParent, this.BufferItem);

            AtkBufferNum++;
        }

        // New clones join the pool, so later redraws can reuse them instead of instantiating
        // again.
        this.BuffetItemList.Add(newItem);

        return newItem;
    }

    /// <summary>
    /// Shows the required item's translated name and description as a tip anchored to this panel.
    /// If the item id has no Item row, no tip opens.
    /// </summary>
    public void ClickItemDown()
    {
        int NeedItemId = (int)AirRow.GetRowField(ExlField_AirPlane.Need_Item);

        ExlRow row = ExlDataMgr.Item.GetRowById(NeedItemId);

        if(row != null)
        {
            DesTipMgr.OnenTip(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString()), ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString()), gameObject, new Vector3(-112, -100, 0), true, true);
        }
    }

    /// <summary>
    /// Pairs with ClickItemDown. Releasing the press closes the tip.
    /// </summary>
    public void ClickItemUP()
    {
        DesTipMgr.CloseTip();
    }

    /// <summary>
    /// Static check with the same limits as the panel: false for an unknown plane id, quality 5 or
    /// above, too few required items, or uranium below NeedUranium.
    /// </summary>
    public static bool CanQualityUp(net_pb.PBItem airitem)
    {
        ExlRow row = ExlDataMgr.AirPlane.GetRowById(airitem.plane.plane_id);

        if(row != null)
        {
            int quality = (int)row.GetRowField(ExlField_AirPlane.PlaneQuality);

            if (quality >= 5)
            {
                return false;
            }

            int Need_ItemId = (int)row.GetRowField(ExlField_AirPlane.Need_Item);

            int Item_Num = (int)row.GetRowField(ExlField_AirPlane.Item_Num);

            int itemNum = GetItemOwnNum(Need_ItemId);

            int Oil = (int)row.GetRowField(ExlField_AirPlane.NeedUranium);

            if (itemNum < Item_Num || (int)Singleton<Game>.Instance.ClientRoleInfo.uranium < Oil)
            {
                return false;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// The checks run in order: missing items first, then missing uranium, and only when both are
    /// satisfied is the upgrade request sent.
    /// </summary>
    public void ClickAdvanceBtn()
    {
        int NeedItemId = (int)AirRow.GetRowField(ExlField_AirPlane.Need_Item);

        int itemNum = GetItemOwnNum(NeedItemId);

        int Item_Num = (int)AirRow.GetRowField(ExlField_AirPlane.Item_Num);

        // When items are short, the ItemCommon window opens for the row's ItemBoxID and no request
        // is sent.
        if (itemNum < Item_Num)
        {
            GameObject currItemGo = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemCommon", 0);

            if (currItemGo == null)
            {
                return;
            }

            ItemCommon currItem = currItemGo.GetComponent<ItemCommon>();

            currItem.InitItemCommon((int)AirRow.GetRowField(ExlField_AirPlane.ItemBoxID));

            return;
        }

        int Oil = (int)AirRow.GetRowField(ExlField_AirPlane.NeedUranium);

        // The cost is computed before the comparison. When uranium is sufficient the difference is
        // zero or negative, and the result is not used on that path.
        costGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, Oil - (int)Singleton<Game>.Instance.ClientRoleInfo.uranium);

        if (Oil > (int)Singleton<Game>.Instance.ClientRoleInfo.uranium)
        {
            var MessageCase = new MessageCase();

            // Text 2000114 is formatted with the gold cost. Confirming calls BuyRes, which
            // rechecks the player's gold.
            MessageCase.Show( string.Format(ExlDataMgr.GetText(2000114), costGold), WorldUIMain.Instance.CenterCityUI, BuyRes);

            return;
        }

        WorldUIMain.Instance.CloseWindows();

        // The request uses produce_id, not item_id or plane_id.
        GameSendMsg.C2SPlaneQualityUp(airItem.plane.produce_id);
    }


    /// <summary>
    /// Callback from the uranium purchase prompt. It sends the quality-up request only if gold
    /// covers costGold, and otherwise pushes message -10100.
    /// </summary>
    public void BuyRes(object obj)
    {
        if (Singleton<Game>.Instance.ClientRoleInfo.gold >= costGold)
        {
            GameSendMsg.C2SPlaneQualityUp(airItem.plane.produce_id);

            WorldUIMain.Instance.CloseWindows();
        }
        else
        {
			Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
        }
    }
}
