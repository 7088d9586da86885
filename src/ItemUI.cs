/*
 * Drives an item panel with two modes, shop (ItemState 0) and owned items (ItemState 1), each
 * split into five groups picked by radio buttons. Start loads the row prefab, fills the group
 * labels from the ItemGroup table and opens the owned-items view. Each group click hides all
 * pooled rows through SetItemInfo(false) and refills them through CreatMyItemList. In shop mode
 * the rows come from the Item table, filtered by group and sell flag. In owned mode they come from
 * the matching Game.ItemsMgr list. While enabled, the panel listens to Game's buy and update
 * events to play an effect or refresh the changed rows.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class ItemUI : MonoBehaviour {
	public GameObject ItemParents;
	public UILabel ItemDec;
	public GameObject StoreBtn;
	public UILabel StoreBtnLab;
	public GameObject MyItemsBtn;
	public UILabel MyItemsBtnLab;
	public UILabel[] LabName;

	public UIRadioButton[] radioBtn;

	/// <summary>
	/// Set in Awake so other code can reach the panel that awoke last; nothing here clears it.
	/// </summary>
	public static ItemUI Instance;
	private GameObject ItemListPrefab;
	/// <summary>
	/// 0 is the shop view and 1 the owned-items view. It is passed to every row's init call and
	/// decides how server updates are handled.
	/// </summary>
	private int ItemState = 0;
	private string Tempfunctionname = string.Empty;
	/// <summary>
	/// True only while group 5 is selected; changeItem checks it before it rebuilds the list.
	/// </summary>
	private bool ifTreasures = false;
	private	UIScrollView sView;
	private	UIPanel _SoftClipPanel;
	/// <summary>
	/// Pool of row objects created under ItemParents. Entries are hidden and reset for reuse, never
	/// removed here, so the list only grows.
	/// </summary>
	List<ItemInfoGroup> ItemGroupList = new List<ItemInfoGroup>();	
	/// <summary>
	/// Currently selected group, 1 to 5. It is kept across mode switches, so ClickStoreBtn and
	/// ClickMyItemBtn reopen the same group.
	/// </summary>
	int ItemGroups = 1;
	ItemInfoGroup TempItemInfoGroup;
	float LastPositionY;
	float CurrentPositionY;
	float Y;
					
	void Awake()
	{
		Instance = this;
		ifTreasures = false;
	}
	// Use this for initialization
	void Start () 
	{
		// Must be loaded before ClickMyItemBtn, because GetFreeItemInfo instantiates this prefab
		// when no pooled row is free.
		ItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Items/ItemTwoList") as GameObject;
		InitItemGrop();
		ClickMyItemBtn();
		ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
	}
	
	// Update is called once per frame
	void Update () {	
	}

    void OnEnable()
	{
		// Handlers are added here and removed in OnDisable with equal delegates. The panel
		// therefore reacts only while active, and repeated enable cycles do not stack
		// subscriptions.
		Game.Instance.ItemBuySuccess += new Game.OnItemBuySuccess(ItemBuySuccess);
        Game.Instance.ItemUpdate += new Game.OnS2CItemUpdate(ItemS2CUpdate);
		if(ItemParents != null)
		{
			// The scroll view is the parent of ItemParents. OnEnable runs before Start, so sView
			// is set by the time ClickMyItemBtn calls ResetPosition.
			sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
		}
		if(sView != null && _SoftClipPanel == null)
		{
			_SoftClipPanel = sView.GetComponent<UIPanel>();
		}
	}
	
	void OnDisable()
	{
        Game.Instance.ItemUpdate -= new Game.OnS2CItemUpdate(ItemS2CUpdate);
		Game.Instance.ItemBuySuccess -= new Game.OnItemBuySuccess(ItemBuySuccess);
	}

	/// <summary>
	/// Plays the effect from the row of the pending Game.ItemsMgr.UpdataItem, and only when the
	/// server's ID matches it. Here the last argument is null, while ItemS2CUpdate passes this
	/// panel's object.
	/// </summary>
	void ItemBuySuccess(int successID)
	{
		if(Game.ItemsMgr.UpdataItem!=null && Game.ItemsMgr.UpdataItem.ItemID ==successID)
		{
			GetResAndGoosMgr.Instance.ShowItemEffect(Game.ItemsMgr.UpdataItem.ItemParent.transform,Game.ItemsMgr.UpdataItem.ItemPos.transform,Game.ItemsMgr.UpdataItem.ItemID,1,null);
		}
	}

    /// <summary>
    /// Waits 0.1 s so that rows added just before, as in ItemGuidInterface, are in place when the
    /// table is repositioned.
    /// </summary>
    void ItemDestroyTabel()
    {
        Invoke("ItemTabel", 0.1f);
    }

    void ItemTabel()
    {
		
        ItemParents.GetComponent<UITable>().Reposition();
		if(sView!=null)
		{
			sView.ResetPosition();
		}
	
    }

    /// <summary>
    /// Handles a server update for one item. If the item matches the pending UpdataItem, a
    /// non-treasure item plays the effect and a treasure-chest item rebuilds the list. In owned
    /// mode, an update for an item other than UpdataItem then rebuilds the list through changeItem
    /// and LoadItemRecource. In shop mode, each pooled row that shows itemId is refreshed in place.
    /// </summary>
    void ItemS2CUpdate(int itemId)
    {
        if (Game.ItemsMgr.UpdataItem != null && Game.ItemsMgr.UpdataItem.ItemID == itemId)
        {
			if(!Game.ItemsMgr.UpdataItem.TreasureChests)
			{
				// The effect call dereferences both transforms, so it is skipped when either is
				// missing.
				if(Game.ItemsMgr.UpdataItem == null || Game.ItemsMgr.UpdataItem.ItemParent == null || Game.ItemsMgr.UpdataItem.ItemPos == null)
				{
					return;
				}
				GetResAndGoosMgr.Instance.ShowItemEffect(Game.ItemsMgr.UpdataItem.ItemParent.transform,Game.ItemsMgr.UpdataItem.ItemPos.transform,Game.ItemsMgr.UpdataItem.ItemID,1,gameObject);
			}
			else
			{
				UpdateItemList();
			}
        }

        if (ItemState == 1)
        {
            if(Game.ItemsMgr.UpdataItem == null || Game.ItemsMgr.UpdataItem.ItemID != itemId)
			{
				GameDebug.Log("ItemS2CUpdate itemId:"+itemId,"MyDebug=");
				changeItem(itemId);
				LoadItemRecource();
			}
        }
        else
        {
			foreach(ItemInfoGroup infoGroup in ItemGroupList)
			{
	            if (infoGroup != null)
	            {
					// A row holds two item slots, and slot 0 is checked first. An item sitting in
					// both slots therefore refreshes only slot 0.
					if(infoGroup.Iteminfo[0]!=null && infoGroup.Iteminfo[0].ItemId == itemId)
					{
						infoGroup.Iteminfo[0].InitItemList(itemId, ItemState,1);
					}
					else if(infoGroup.Iteminfo[1]!=null && infoGroup.Iteminfo[1].ItemId == itemId)
					{
						infoGroup.Iteminfo[1].InitItemList(itemId, ItemState,1);
					}
	            }
			}
        }
    }
	void UpdateItemList()
	{
		if(ItemState == 1)
		{
			changeItem(Game.ItemsMgr.UpdataItem.ItemID);
			LoadItemRecource();
		}
	}
    /// <summary>
    /// Rebuilds the owned list from the Game.ItemsMgr list that matches TagIndex: 1 special, 2
    /// resources, 3 speed-up, 4 war, 5 treasures. Any other value, such as the 0 set by
    /// ClickStoreBtn, leaves memArray empty. All rows are then hidden and none are created.
    /// </summary>
    void LoadItemRecource()
    {
        List<PBItem> memArray = new List<PBItem>();
        if (memArray.Count != 0)
        {
            memArray = null;
        }
        memArray.Clear();

        if (Game.ItemsMgr.TagIndex == 1) memArray = Game.ItemsMgr.SpecialItem;
        if (Game.ItemsMgr.TagIndex == 2) memArray = Game.ItemsMgr.ResourcesItem;
        if (Game.ItemsMgr.TagIndex == 3) memArray = Game.ItemsMgr.SpeedUpItem;
        if (Game.ItemsMgr.TagIndex == 4) memArray = Game.ItemsMgr.WarItem;
        if (Game.ItemsMgr.TagIndex == 5) memArray = Game.ItemsMgr.TreasuresItem;
        // Hides every pooled row and clears its IDs, so CreatMyItemList reuses the pool from the
        // first entry.
        SetItemInfo(false);
        int gg = 0;
        foreach (PBItem itemInfo in memArray)
        {
            CreatMyItemList(itemInfo.item_id);
            gg++;
        }
        ItemParents.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Rebuilds the treasures list only in owned mode, with the treasures group open and id from
    /// 124 to 144 inclusive; otherwise it does nothing. Both callers follow it with
    /// LoadItemRecource, which rebuilds again from TagIndex.
    /// </summary>
    void changeItem(int id)
    {
		if(ItemState == 1&&ifTreasures&&id >=124&&id <=144)
		{
	        SetItemInfo(false);
	        int gg = 0;
	        foreach (PBItem itemInfo in Game.ItemsMgr.TreasuresItem)
	        {
	            CreatMyItemList(itemInfo.item_id);
	            gg++;
	        }
	        ItemParents.GetComponent<UITable>().Reposition();
			sView.ResetPosition();
		}		
    }

    /// <summary>
    /// Sets the tab labels to the translated GroupName of table rows 0 to 4. Null rows are skipped,
    /// and rows from index 5 on are read but not used.
    /// </summary>
    void InitItemGrop()
    {
        for (int i = 0; i <= ExlDataMgr.ItemGroup.GetRowCount(); i++)
        {
            ExlRow ItemGroupRow = ExlDataMgr.ItemGroup.GetRowByIndex(i);
            if (ItemGroupRow == null) continue;
            if (i < 5)
            {
                LabName[i].text = ExlDataMgr.GetTranslation(ItemGroupRow.GetRowField(ExlField_ItemGroup.GroupName).ToString());
            }
        }
    }

    /// <summary>
    /// Called by name as a row's FunctionName in owned mode. For item types where GetItemTypeState
    /// returns true, the whole owned count is used at once; otherwise one item is used. The loading
    /// overlay opens with a 10 s limit and is closed here only on the refusal path. When the
    /// player's land is in SenLin, items of the SenLin, HuangJin or MoJing drop types are refused
    /// with text 1720, and no message is sent.
    /// </summary>
    void ClickUseItem(int itemId)
    {
        LittleLoading.Open(10f);
        int num = 1;
        if (ExlField_Item.GetItemTypeState(itemId))
        {
            num = Game.ItemsMgr.ItemOwnCount(itemId);
        }

        if (World.Instance.IsMyWorldLandInSenLin(Game.Instance.ClientRoleInfo.point.x, Game.Instance.ClientRoleInfo.point.y))
        {
            LittleLoading.Close();
            if (ExlField_Item.GetItemType(itemId) == (int)EditDropPageType.SenLin || ExlField_Item.GetItemType(itemId) == (int)EditDropPageType.HuangJin || ExlField_Item.GetItemType(itemId) == (int)EditDropPageType.MoJing)
            {
                string str = ExlDataMgr.GetText(1720);
                Game.S2CErrorBox(str);
                return;
            }
        }

        GameSendMsg.C2SItemUSe(itemId, num);
    }

    /// <summary>
    /// Called by name as a row's FunctionName in shop mode. It opens the loading overlay for up to
    /// 10 s and sends the purchase request.
    /// </summary>
    void ClickBuyItem(int itemId)
    {
        LittleLoading.Open(10f);
        GameSendMsg.C2SItemBuy(itemId);
    }

    /// <summary>
    /// Shop view. After hiding all pooled rows, it lists in table order every Item row whose
    /// ItemGroup equals groupId and whose IFSell is 1. The index runs up to and including
    /// GetRowCount, and null rows are skipped.
    /// </summary>
    void InitItem(int groupId)
    {
        ItemGroups = groupId;
        SetItemInfo(false);

        for (int i = 0; i <= ExlDataMgr.Item.GetRowCount(); i++)
        {
            ExlRow ItemRow = ExlDataMgr.Item.GetRowByIndex(i);
            if (ItemRow == null) continue;
            int Itemid = (int)ItemRow.GetRowField(ExlField_Item.ItemID);
            if ((int)ItemRow.GetRowField(ExlField_Item.ItemGroup) == groupId && (int)ItemRow.GetRowField(ExlField_Item.IFSell) == 1)
            {				
                CreatMyItemList(Itemid);				
            }
        }
		
        ItemParents.GetComponent<UITable>().Reposition();
		sView.ResetPosition();
    }

     /// <summary>
     /// Returns the first pooled row that is hidden or has an empty slot (ID 0), so a half-filled
     /// row is filled before a new one is made. If none qualifies, it instantiates the prefab under
     /// ItemParents and adds it to the pool. Example: right after SetItemInfo(false), every row is
     /// hidden with both IDs at 0, so the first pool entry is returned.
     /// </summary>
     private ItemInfoGroup GetFreeItemInfo()
    {
		foreach(ItemInfoGroup infogroup in ItemGroupList)
		{
			if(infogroup != null && !infogroup.gameObject.activeSelf)
			{
				return infogroup;
			}
			if(infogroup.ItemId[0] == 0||infogroup.ItemId[1] == 0)
			{
				return infogroup;
			}
		}		
        GameObject itemGroup = NGUITools.AddChild(ItemParents, ItemListPrefab);
        ItemInfoGroup info = itemGroup.GetComponent<ItemInfoGroup>();
        ItemGroupList.Add(info);
		return info;
    }

    /// <summary>
    /// With false, every visible row gets both slot IDs reset to 0 and both slot objects hidden
    /// before the row itself is hidden. Rows already in the requested state are left untouched, and
    /// null entries are skipped.
    /// </summary>
    void SetItemInfo(bool active)
    {
		foreach(ItemInfoGroup info in ItemGroupList)
		{
			if(info == null)
			{
				continue;
			}
			if(info.gameObject.activeSelf!=active)
			{
				if(!active)
				{
					info.ItemId[0] =0;
					info.ItemId[1] =0;
					if(info.Iteminfo[0].gameObject.activeSelf)
					{
						info.Iteminfo[0].gameObject.SetActive(false);
					}
					if(info.Iteminfo[1].gameObject.activeSelf)
					{
						info.Iteminfo[1].gameObject.SetActive(false);
					}
				}
				info.gameObject.SetActive(active);
			}
		}
    }

    /// <summary>
    /// Places one item into a pooled row; IDs of 0 or below are ignored. The row is named "Item"
    /// plus its rank padded to three digits, so rank 7 gives Item007. Every UIDragScrollView inside
    /// the row is pointed at this panel's scroll view, so dragging a row scrolls the list.
    /// </summary>
    void CreatMyItemList(int itemId)
    {
    	if(itemId <=0)
		{
			return;
		}
        TempItemInfoGroup = GetFreeItemInfo();
		if(!TempItemInfoGroup.gameObject.activeSelf)
		{
			TempItemInfoGroup.gameObject.SetActive(true);			
		}			
        int itemRank = ExlField_Item.GetItemRank(itemId);
        TempItemInfoGroup.gameObject.name = "Item" + string.Format("{0:d3}", itemRank);
		UIDragScrollView[] panels = TempItemInfoGroup.gameObject.GetComponentsInChildren<UIDragScrollView>();
		foreach(UIDragScrollView panel in panels)
		{
			panel.scrollView = sView;
		}							
        TempItemInfoGroup.InitItemInfo(itemId, ItemState,1);
    }

    /// <summary>
    /// Index 0 unsets the store and my-items mode buttons; any other index unsets all group
    /// buttons.
    /// </summary>
    public void RaidBtnSetFalse(int index)
    {
		if (index == 0)
		{
			StoreBtn.GetComponent<UIRadioButton>().Set(false);
			MyItemsBtn.GetComponent<UIRadioButton>().Set(false);
		}
		else
		{
			for (int i = 0; i < radioBtn.Length; i++)
			{
				radioBtn[i].Set(false);
			}
		}
    }

    /// <summary>
    /// Switches to shop mode and reopens the current group, whose handler then calls InitItem. The
    /// TagIndex of 0 set here is overwritten by that group handler.
    /// </summary>
    public void ClickStoreBtn()
    {
        Game.Instance.ChangResItemRadioButton(1, MyItemsBtn, null, null);
        StoreBtnLab.color = new Color(255 / 255f, 255 / 255f, 255 / 255f);	
		ItemState = 0;
		Game.ItemsMgr.TagIndex = 0;			
		switch(ItemGroups)
		{
			case 1:
				ClickSpecialItemBtn();
				break;
			case 2:
				ClickResourItemBtn();
				break;
			case 3:
				ClickSpeedUpItemBtn();
				break;
			case 4:
				ClickWarItemBtn();	
				break;
			case 5:
				ClickTreasuresItemBtn();	
				break;
		}
    }

    /// <summary>
    /// Switches to owned mode. The TagIndex of 1 set here is replaced by the group handler. Unlike
    /// ClickStoreBtn, it repositions the table and resets the scroll view once more, then calls
    /// Game.C2CGuide.
    /// </summary>
    void ClickMyItemBtn()
    {
        Game.Instance.ChangResItemRadioButton(0, MyItemsBtn, null, null);
        StoreBtnLab.color = new Color(144 / 255f, 122 / 255f, 71 / 255f);	
        ItemState = 1;
		Game.ItemsMgr.TagIndex = 1;
		switch(ItemGroups)
		{
			case 1:
				ClickSpecialItemBtn();
				break;
			case 2:
				ClickResourItemBtn();
				break;
			case 3:
				ClickSpeedUpItemBtn();
				break;
			case 4:
				ClickWarItemBtn();	
				break;
			case 5:
				ClickTreasuresItemBtn();	
				break;
		}
		ItemParents.GetComponent<UITable>().Reposition();
		sView.ResetPosition();
       	Game.C2CGuide();
    }

    /// <summary>
    /// Group 1 handler; the other four follow the same steps. The first ChangResItemRadioButton
    /// argument is 0 for this group's button and 1 for the rest. In shop mode the rows come from
    /// InitItem, and in owned mode from Game.ItemsMgr.SpecialItem.
    /// </summary>
    void ClickSpecialItemBtn()
    {
		Game.ItemsMgr.TagIndex = 1;
		ifTreasures = false;
        Game.Instance.ChangResItemRadioButton(0, radioBtn[0].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[1].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[2].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[3].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[4].gameObject, null, null);
		ItemGroups = 1;	    
		if (ItemState == 0)
        {
			InitItem(1);
        }
        else
        {
            SetItemInfo(false);
            int gg = 0;
            foreach (PBItem itemInfo in Game.ItemsMgr.SpecialItem)
            {
                CreatMyItemList(itemInfo.item_id);
                gg++;
            }
            ItemParents.GetComponent<UITable>().Reposition();
			sView.ResetPosition();
        }
    }

    /// <summary>
    /// Group 2: same steps as ClickSpecialItemBtn, using ResourcesItem in owned mode.
    /// </summary>
    void ClickResourItemBtn()
    {
        Game.ItemsMgr.TagIndex = 2;
		ifTreasures = false;
        Game.Instance.ChangResItemRadioButton(1, radioBtn[0].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(0, radioBtn[1].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[2].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[3].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[4].gameObject, null, null);
		ItemGroups = 2;	
        if (ItemState == 0)
        {
			InitItem(2);            
        }
        else
        {
            SetItemInfo(false);
            int gg = 0;
            foreach (PBItem itemInfo in Game.ItemsMgr.ResourcesItem)
            {
                CreatMyItemList(itemInfo.item_id);
                gg++;
            }
            ItemParents.GetComponent<UITable>().Reposition();
			sView.ResetPosition();
        }
    }

    /// <summary>
    /// Group 3: same steps as ClickSpecialItemBtn, using SpeedUpItem in owned mode.
    /// </summary>
    void ClickSpeedUpItemBtn()
    {
        Game.ItemsMgr.TagIndex = 3;
		ifTreasures = false;
        Game.Instance.ChangResItemRadioButton(1, radioBtn[0].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[1].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(0, radioBtn[2].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[3].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[4].gameObject, null, null);
		ItemGroups = 3;	
        if (ItemState == 0)
        {
			InitItem(3);             
        }
        else
        {
            SetItemInfo(false);
            int gg = 0;
            foreach (PBItem itemInfo in Game.ItemsMgr.SpeedUpItem)
            {
                CreatMyItemList(itemInfo.item_id);
                gg++;
            }
            ItemParents.GetComponent<UITable>().Reposition();
			sView.ResetPosition();
        }
    }

    /// <summary>
    /// Group 4: same steps as ClickSpecialItemBtn, using WarItem in owned mode.
    /// </summary>
    void ClickWarItemBtn()
    {
        Game.ItemsMgr.TagIndex = 4;
		ifTreasures = false;
        Game.Instance.ChangResItemRadioButton(1, radioBtn[0].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[1].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[2].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(0, radioBtn[3].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[4].gameObject, null, null);
		ItemGroups = 4;	
        if (ItemState == 0)
        {
			InitItem(4);            
        }
        else
        {
            SetItemInfo(false);
            int gg = 0;
            foreach (PBItem itemInfo in Game.ItemsMgr.WarItem)
            {
                CreatMyItemList(itemInfo.item_id);
                gg++;
            }
            ItemParents.GetComponent<UITable>().Reposition();
			sView.ResetPosition();
        }
    }
    /// <summary>
    /// Group 5: sets ifTreasures so that changeItem can rebuild this list on updates. It fills from
    /// TreasuresItem in owned mode and ends with Game.C2CGuide.
    /// </summary>
    void ClickTreasuresItemBtn()
    {
		ifTreasures =true;
        Game.ItemsMgr.TagIndex = 5;
        Game.Instance.ChangResItemRadioButton(1, radioBtn[0].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[1].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[2].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(1, radioBtn[3].gameObject, null, null);
        Game.Instance.ChangResItemRadioButton(0, radioBtn[4].gameObject, null, null);
		ItemGroups = 5;	
        if (ItemState == 0)
        {
			InitItem(5);            
        }
        else
        {
            SetItemInfo(false);
            int gg = 0;
            foreach (PBItem itemInfo in Game.ItemsMgr.TreasuresItem)
            {
                CreatMyItemList(itemInfo.item_id);
                gg++;
            }
            ItemParents.GetComponent<UITable>().Reposition();
			sView.ResetPosition();
        }
       	Game.C2CGuide();
    }
	/// <summary>
	/// Adds one extra row, named aItem000, that is kept outside ItemGroupList, so SetItemInfo never
	/// hides or reuses it. Its clicks go to ClickBuyItem or ClickUseItem depending on the mode, it
	/// stores index, and the table is repositioned after 0.1 s.
	/// </summary>
	public void ItemGuidInterface(int itemId,int index)
	{		
        GameObject ItemGroup = NGUITools.AddChild(ItemParents, ItemListPrefab);
        ItemGroup.name = "aItem000";
        ItemInfo info = ItemGroup.GetComponent<ItemInfo>();
		info.FunctionSendMessage = this.gameObject;
        info.ItemUIObj = this.gameObject;
        if (ItemState == 0)
        {
            info.FunctionName = "ClickBuyItem";
        }
        else
        {
            info.FunctionName = "ClickUseItem";
        }
        info.InitItemList(itemId,ItemState,0);
		info.Index = index;
		ItemDestroyTabel();
	}
}
