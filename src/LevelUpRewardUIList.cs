/*
 * Fills one reward row with an item's icon, name and count. Items of the listed types pass the
 * count to the name lookup and show x1. All other items look up the name with 0 and show the
 * count, so a count of 5 shows x5.
 */
using UnityEngine;

public class LevelUpRewardUIList : MonoBehaviour
{
	public UITexture ItemIcon;

	public UILabel ItemName;

	public UILabel ItemCount;

	public void InitLevelUpRewardUIList(int itemId, int itemCount)
	{
		if (itemId == -1)
		{
			Destroy(gameObject);
		}
		string res = ExlField_Item.GetItemRes(itemId);
		ItemIcon.mainTexture = GameAssetCache.LoadTexture(res, false, true, true);
		// Three-digit name, e.g. id 7 gives Item007.
		gameObject.name = "Item" + string.Format("{0:d3}", itemId);
		int itemType = ExlField_Item.GetItemType(itemId);
		if (itemType == 101 || itemType == 102 || itemType == 103 || itemType == 104 || itemType == 105 || itemType == 106 || itemType == 108 || itemType == 109 || itemType == 111)
		{
			ItemName.text = ExlField_Item.GetItemName(itemId, itemCount);
			ItemCount.text = "x1";
		}
		else
		{
			ItemName.text = ExlField_Item.GetItemName(itemId, 0);
			ItemCount.text = "x" + itemCount.ToString();
		}
	}
}
