using UnityEngine;

/// <summary>
/// A list row holding two items side by side. ItemId[i] is the item in slot i, 0 when the slot
/// is free.
/// </summary>
public class ItemInfoGroup : MonoBehaviour
{
    public ItemInfo[] Iteminfo = new ItemInfo[2];
    public int[] ItemId = new int[2];

    /// <summary>
    /// Puts the item into the first free slot (the second one when both are taken). In the shop
    /// (style 0) its button asks the screen to buy it, in the bag (style 1) to use it, in the
    /// alliance store (style 3) it opens the window that buys it with alliance points.
    /// </summary>
    public void InitItemInfo(int itemId, int itemStyle, int itemExt)
    {
        int slot = ItemId[0] == 0 ? 0 : 1;
        ItemId[slot] = itemId;
        ItemInfo info = Iteminfo[slot];
        if (itemStyle == 0)
        {
            info.FunctionName = "ClickBuyItem";
        }
        else if (itemStyle == 1)
        {
            info.FunctionName = "ClickUseItem";
        }
        else if (itemStyle == 3)
        {
            info.FunctionName = "ClickAllianceStoreItem";
            info.FunctionSendMessage = info.gameObject;
        }
        info.InitItemList(itemId, itemStyle, itemExt);
    }
}
