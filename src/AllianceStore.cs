/*
 * Builds the alliance store screen from the Item table, showing the player's loyalty and one
 * pooled row group for each sellable item. Each time the object is enabled, InitAllianceStore
 * hides every pooled group and refills them: rows whose IFAllianceSell value is 2 or more go to
 * one pool, rows with value 1 go to the other, and the UITable is then repositioned. Awake
 * subscribes to Game's ItemUpdate and AllianceStoreItemBuy events and OnDestroy removes them, so
 * the handlers also run while the screen is disabled. ItemS2CUpdate re-initialises any slot that
 * shows the updated item. AllianceBuyItemSuccess plays the item effect, refreshes the loyalty text
 * and closes every popup window.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 神秘商店，联盟商店
/// </summary>
public class AllianceStore : MonoBehaviour
{
    public UILabel LoyaltyNum;                          //联盟忠诚度
    public GameObject StoreListParents;
    private GameObject ItemListPrefab;
    /// <summary>
    /// Pool of groups for rows with IFAllianceSell of 2 or more. Groups are hidden and reused,
    /// never destroyed.
    /// </summary>
    private List<ItemInfoGroup> totalSpeItemList = new List<ItemInfoGroup>();
    /// <summary>
    /// Pool of groups for rows with IFAllianceSell equal to 1. It is kept apart from the other
    /// pool, so each GetFree method searches only its own kind.
    /// </summary>
    private List<ItemInfoGroup> totalItemList = new List<ItemInfoGroup>();
    void Awake()
    {
        transform.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(116));
     
        // The prefab is loaded once here and is instantiated by both GetFree methods whenever
        // their pool has no usable group.
        ItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Items/ItemTwoList", false, true, true) as GameObject;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.AllianceStoreItemBuy += AllianceBuyItemSuccess;
    }

    void OnEnable()
    {
        InitAllianceStore();
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.AllianceStoreItemBuy -= AllianceBuyItemSuccess;
    }

    /// <summary>
    /// 购买收益
    /// </summary>
    /// <param name="successID"></param>
    private void AllianceBuyItemSuccess(int successID)
    {
        // The effect plays only when the manager's last updated item exists and matches the bought
        // ID. The loyalty text and the closing of windows below run in every case.
        if (Game.ItemsMgr.UpdataItem!=null&&(Game.ItemsMgr.UpdataItem).ItemID == successID)
        {
           
            (Singleton<GetResAndGoosMgr>.Instance).ShowItemEffect(Game.ItemsMgr.UpdataItem.ItemParent.transform, Game.ItemsMgr.UpdataItem.ItemPos.transform, Game.ItemsMgr.UpdataItem.ItemID);
        }
 
        LoyaltyNum.text = ExlDataMgr.GetText(137) + " " + Singleton<Game>.Instance.ClientRoleInfo.loyalty.ToQianFenHaoString();
        WorldUIMain.Instance.CloseUIWindow(WindowModule.PopAll); //关闭所有的窗口
    }

    private void ItemS2CUpdate(int itemId)
    { 
        for (int i = 0; i < totalSpeItemList.Count; i++)
        {
             ItemInfoGroup item = totalSpeItemList[i];
             if (item != null)
             {
                 // Because of the else-if, only the first matching slot (0 before 1) of each group
                 // is refreshed. The slot's stored AllianceItemQua is passed back in, so the
                 // quality shown stays the same.
                 if (item.Iteminfo[0] != null && item.Iteminfo[0].ItemId == itemId)
                 {
                     item.Iteminfo[0].InitItemList(itemId, 3, item.Iteminfo[0].AllianceItemQua); ;
                 }
                 else if (item.Iteminfo[1] != null && item.Iteminfo[1].ItemId == itemId)
                 {
                     item.Iteminfo[1].InitItemList(itemId, 3, item.Iteminfo[1].AllianceItemQua);
                 }
             }
        }

        for (int j = 0; j < totalItemList.Count; j++)
        {
            ItemInfoGroup item = totalItemList[j];
            if (item != null)
            {
                if (item.Iteminfo[0] != null && item.Iteminfo[0].ItemId == itemId)
                {
                    item.Iteminfo[0].InitItemList(itemId, 3, item.Iteminfo[0].AllianceItemQua); ;
                }
                else if (item.Iteminfo[1] != null && item.Iteminfo[1].ItemId == itemId)
                {
                    item.Iteminfo[1].InitItemList(itemId, 3, item.Iteminfo[1].AllianceItemQua);
                }
            }
        }
    }

    /// <summary>
    /// 初始化联盟商店界面，联盟忠诚度、商店列表
    /// </summary>
    private void InitAllianceStore()
    {
        LoyaltyNum.text = ExlDataMgr.GetText(137) + " " + Singleton<Game>.Instance.ClientRoleInfo.loyalty.ToQianFenHaoString();

        // Both pools are reset before rebuilding, so groups from the previous build become free
        // for the GetFree methods.
        ResetItemGroups(totalSpeItemList);
        ResetItemGroups(totalItemList);

        // One counter numbers both kinds. With {0:d2}, index 7 gives "item107" for a quality-2 row
        // and index 12 gives "item212" for a quality-1 row.
        int index = 1;
        // The loop runs up to and including GetRowCount, and any index that returns null is
        // skipped.
        for (int i = 0; i <= ExlDataMgr.Item.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Item.GetRowByIndex(i);        
            if (line != null)
            {              
                // A value of 0 or below leaves the item out of the store.
                int quality = (int)line.GetRowField(ExlField_Item.IFAllianceSell);
                if (quality >= 2)
                {
                    ItemInfoGroup item = GetFreeSpeItemInfo();
                    item.gameObject.name = "item1" + string.Format("{0:d2}",index);
                    if (!item.gameObject.activeSelf)
                    {
                        item.gameObject.SetActive(true);
                    }
                    // The group returned may be a reused inactive one, a group with a zero ItemId
                    // entry, or a new instance, and it is activated above before it is filled.
                    item.InitItemInfo((int)line.GetRowField(ExlField_Item.ItemID), 3, quality);
                    index++;
                }
                else if (quality == 1)
                {
                    ItemInfoGroup item = GetFreeItemInfo();
                    item.gameObject.name = "item2" + string.Format("{0:d2}", index);
                    if (!item.gameObject.activeSelf)
                    {
                        item.gameObject.SetActive(true);
                    }
                    item.InitItemInfo((int)line.GetRowField(ExlField_Item.ItemID), 3, quality);
                    index++;
                }             
            }
        }
        // The reposition runs only after every group has been activated and filled, so the table
        // lays out the final set.
        StoreListParents.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Marks every pooled group as free so the next build reuses it.
    /// </summary>
    private void ResetItemGroups(List<ItemInfoGroup> groups)
    {
        // Zeroing both ItemId entries and hiding the group makes it match either test in the
        // GetFree methods.
        foreach (ItemInfoGroup group in groups)
        {
            if (group != null)
            {
                group.ItemId[0] = 0;
                group.ItemId[1] = 0;
                group.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 获取空闲的对象
    /// </summary>
    /// <returns></returns>
    private ItemInfoGroup GetFreeSpeItemInfo()
    {
        // The first inactive group is preferred; otherwise the first group with an empty ItemId
        // slot is returned.
        foreach (ItemInfoGroup item in totalSpeItemList)
        {
            if ((item != null) && (!item.gameObject.activeSelf))
            {
                return item;
            }
            if (item.ItemId[0] == 0 || item.ItemId[1] == 0)
            {
                return item;
            }
        }

        // When no pooled group qualifies, a new child is created under StoreListParents and added
        // to this pool.
        GameObject child = NGUITools.AddChild(StoreListParents, ItemListPrefab);
        ItemInfoGroup item1 = child.GetComponent<ItemInfoGroup>();
        totalSpeItemList.Add(item1);

        return item1;
    }

    private ItemInfoGroup GetFreeItemInfo()
    {
        foreach (ItemInfoGroup item in totalItemList)
        {
            if ((item != null) && (!item.gameObject.activeSelf))
            {
                return item;
            }
            if (item.ItemId[0] == 0 || item.ItemId[1] == 0)
            {
                return item;
            }
        }

        // This mirrors GetFreeSpeItemInfo, but a new instance is added to totalItemList instead.
        GameObject child = NGUITools.AddChild(StoreListParents, ItemListPrefab);
        ItemInfoGroup item1 = child.GetComponent<ItemInfoGroup>();
        totalItemList.Add(item1);

        return item1;
    }
}
