/*
 * Fills the purchase confirmation window from one Item table row with the name, description,
 * alliance loyalty cost, icon and owned count. ClickBuyItemBtn then sends a buy request for the
 * stored ItemId.
 */
using UnityEngine;

public class AllianceStoreBuyItem : MonoBehaviour
{
    public int ItemId;                         //商品Id
    public UILabel ItemName;                   //商品名称
    public UILabel ItemDec;                    //商品描述
    public UILabel ItemLoyaltyCost;            //商品花费的联盟忠诚度
    public UITexture ItemIcon;                 //图片
    public UILabel LabelOwnCount;              //已拥有数量
    public UILabel TitleLabel;                  //物品兑换确认窗口
    public UILabel BuyBtnLabel;                    //兑换按钮文本

    void Start()
    {
    }

    void Update()
    {
    }

    public void InitStoreBuyItem(ExlRow line)
    {
        ItemId = (int)line.GetRowField(ExlField_Item.ItemID);
        ItemName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString());
        // TitleLabel and BuyBtnLabel are optional, so a prefab without them still initialises.
        if (TitleLabel != null)
        {
            TitleLabel.text = ExlDataMgr.GetText(201);
        }
        if (BuyBtnLabel != null)
        {
            BuyBtnLabel.text = ExlDataMgr.GetText(202);
        }
        string itemDec = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemDescription).ToString());
        // A description that translates to "0" is shown as empty text.
        if (itemDec == "0")
        {
            ItemDec.text = string.Empty;
        }
        else
        {
            ItemDec.text = itemDec;
        }
        
        int loyaltyCost = (int)line.GetRowField(ExlField_Item.CostAlliance);
        ItemLoyaltyCost.text = loyaltyCost.ToQianFenHaoString();

        string name = ExlField_Item.GetItemRes(ItemId);
        // The icon path comes from GetItemRes for the ID, and the asset is loaded as a Texture
        // through GameAssetCache.
        ItemIcon.mainTexture = GameAssetCache.LoadPrefab(name, false, true, true) as Texture;

        ItemOwnCount();
    }

    private void ItemOwnCount()
    {        
        // The count starts at 0 and is overwritten by the num of each matching PBItem, so if
        // several entries match, the last one wins.
        LabelOwnCount.text = ExlDataMgr.GetText(1312) + "0";
        foreach (net_pb.PBItem item in Game.ItemsMgr.ItemAllList)
        {
            if (item.item_id == ItemId)
            {
                LabelOwnCount.text = ExlDataMgr.GetText(1312) + item.num.ToString();
            }
        }
    }

    void ClickBuyItemBtn()
    {
        GameSendMsg.C2SAllianceBuyItem(ItemId);
    }
}
