using UnityEngine;

/// <summary>
/// One item in an item list: icon, name, description, how many the player holds and, in a store
/// (the shop, style 0, or an item window's items for sale, style 2), its gold price. Its button
/// sends FunctionName with the item id to FunctionSendMessage, or, when that is not set, up to
/// the screen that holds the list.
/// </summary>
public class ItemInfo : MonoBehaviour
{
    public UITexture ItemIcon;
    public UILabel ItemName;
    public UILabel ItemDec;
    public UILabel ItemNum;
    public UILabel ItemPrice;

    public int ItemId;
    /// <summary>
    /// What the list shows the item for: 0 the shop, 1 the player's bag, 3 the alliance store.
    /// </summary>
    public int ItemStyle;
    public int ItemExt;

    /// <summary>
    /// In the alliance store the extra value is the item's store quality.
    /// </summary>
    public int AllianceItemQua
    {
        get { return ItemExt; }
    }
    public int Index;

    public string FunctionName = string.Empty;
    public GameObject FunctionSendMessage;
    public GameObject ItemUIObj;

    /// <summary>
    /// Shows the item and brings the row up.
    /// </summary>
    public void InitItemList(int itemId, int itemStyle, int itemExt)
    {
        ItemId = itemId;
        ItemStyle = itemStyle;
        ItemExt = itemExt;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        ItemIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_Item.GetItemRes(itemId), false, true, true);
        // A resource item's count is its amount, which its name shows ("5,000 Oil"); other names
        // have no amount in them.
        ItemName.text = ExlField_Item.GetItemName(itemId, ExlField_Item.GetItemTypeState(itemId) ? Game.ItemsMgr.ItemOwnCount(itemId) : 0);
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        string desc = row == null ? string.Empty : ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
        // A description of "0" means the item has none.
        ItemDec.text = desc == "0" ? string.Empty : desc;
        ItemNum.text = Game.ItemsMgr.ItemOwnCount(itemId).ToString();
        ItemPrice.gameObject.SetActive(itemStyle == 0 || itemStyle == 2);
        ItemPrice.text = GameCoinUtil.ToQianFenHaoString(ExlField_Item.GetItemCost(itemId));
    }

    /// <summary>
    /// An item of the alliance store: opens the window that buys it with alliance points.
    /// </summary>
    void ClickAllianceStoreItem(int itemId)
    {
        GameObject window = WorldUIMain.Instance.OpenUIWindow("Prefabs/Alliance/AllianceStoreBuyItem");
        if (window == null) return;
        window.GetComponent<AllianceStoreBuyItem>().InitStoreBuyItem(ExlDataMgr.Item.GetRowById(ItemId));
    }

    /// <summary>
    /// Shows one item on its own (no list style) with the count the player holds.
    /// </summary>
    public void InitSingleItem(int itemId)
    {
        InitItemList(itemId, 1, 0);
    }

    /// <summary>
    /// Shows the count again after the player's items changed.
    /// </summary>
    public void InitSingleNum()
    {
        ItemNum.text = Game.ItemsMgr.ItemOwnCount(ItemId).ToString();
    }

    /// <summary>
    /// The row's button; the price of one is what a purchase asks the player to confirm
    /// (ItemCommon.GoldCost).
    /// </summary>
    public void ClickItemBtn()
    {
        if (string.IsNullOrEmpty(FunctionName))
        {
            return;
        }
        ItemCommon.GoldCost = ExlField_Item.GetItemCost(ItemId);
        // The item acted on: its effect shows over this row's icon when the server answers.
        Game.ItemsMgr.UpdataItem = new UpdataItem();
        Game.ItemsMgr.UpdataItem.ItemID = ItemId;
        Game.ItemsMgr.UpdataItem.ItemParent = gameObject;
        Game.ItemsMgr.UpdataItem.ItemPos = ItemIcon.gameObject;
        if (FunctionSendMessage != null)
        {
            FunctionSendMessage.SendMessage(FunctionName, ItemId, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            gameObject.SendMessageUpwards(FunctionName, ItemId, SendMessageOptions.DontRequireReceiver);
        }
    }
}
