using net_pb;
using UnityEngine;

/// <summary>
/// One plane part in the factory's parts grid or its shop: icon, name and how many the player
/// holds; SpecialEffect marks the part that the running making queue uses.
/// </summary>
public class AirChipItemList : MonoBehaviour
{
    public UITexture Icon;
    public UILabel NameLab;
    public UILabel NumLab;
    public GameObject SpecialEffect;

    public int ItemId;
    public PBItem Item;
    /// <summary>
    /// The part's row of the AirPlaneMake table (what it makes), or null.
    /// </summary>
    public ExlRow MakeRow;
    /// <summary>
    /// True in the shop, where the count the player holds is left out.
    /// </summary>
    public bool IsShop;

    public void Init(PBItem item, ExlRow makeRow, int itemId, bool isShop = false)
    {
        Item = item;
        MakeRow = makeRow;
        ItemId = itemId;
        IsShop = isShop;
        Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_Item.GetItemRes(itemId), false, true, true);
        NameLab.text = ExlField_Item.GetItemName(itemId, 0);
        NumLab.gameObject.SetActive(!isShop);
        NumLab.text = item.num.ToString();
    }
}
