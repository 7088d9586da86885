using System.Collections.Generic;
using net_pb;

/// <summary>
/// The player's bag (Game.ItemsMgr). The tab lists hold the owned items of one ItemGroup of the
/// Item table: 1 special, 2 resources, 3 speed-ups, 4 war, 5 treasures.
/// </summary>
public class ItemsMgr
{
    public List<PBItem> ItemAllList = new List<PBItem>();

    /// <summary>
    /// The bag tab that the item screen shows (1-5 as the groups, 0 none); an item update reloads
    /// the list of this tab.
    /// </summary>
    public int TagIndex;

    /// <summary>
    /// The item that the player acted on last, with where its reward effect starts from.
    /// </summary>
    public UpdataItem UpdataItem;

    public List<PBItem> SpecialItem
    {
        get { return GroupItems(1); }
    }

    public List<PBItem> ResourcesItem
    {
        get { return GroupItems(2); }
    }

    public List<PBItem> SpeedUpItem
    {
        get { return GroupItems(3); }
    }

    public List<PBItem> WarItem
    {
        get { return GroupItems(4); }
    }

    public List<PBItem> TreasuresItem
    {
        get { return GroupItems(5); }
    }

    /// <summary>
    /// 0 when the player has none.
    /// </summary>
    public int ItemOwnCount(int itemId)
    {
        foreach (PBItem item in ItemAllList)
        {
            if (item.item_id == itemId)
            {
                return item.num;
            }
        }
        return 0;
    }

    /// <summary>
    /// Takes the new counts of the items in the list; a count of 0 or less removes the item.
    /// </summary>
    public void UpdateItems(List<PBItem> items)
    {
        foreach (PBItem changed in items)
        {
            ItemAllList.RemoveAll(item => item.item_id == changed.item_id);
            if (changed.num > 0)
            {
                ItemAllList.Add(changed);
            }
        }
    }

    private List<PBItem> GroupItems(int group)
    {
        List<PBItem> list = new List<PBItem>();
        foreach (PBItem item in ItemAllList)
        {
            ExlRow row = ExlDataMgr.Item.GetRowById(item.item_id);
            if (row != null && (int)row.GetRowField(ExlField_Item.ItemGroup) == group)
            {
                list.Add(item);
            }
        }
        return list;
    }
}
