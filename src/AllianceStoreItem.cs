/*
 * One tile in the alliance store showing an Item row's name, loyalty cost, icon and quality
 * background. A click opens the AllianceStoreBuyItem window and fills it from the same row.
 */
using System;
using UnityEngine;

public class AllianceStoreItem : MonoBehaviour 
{
    public UITexture bgTexture;
    public UITexture ItemIcon;                      //物品图标
    public UILabel ItemName;                        //物品名称
    public UILabel LoyaltyNum;                        //所需联盟忠诚度

    /// <summary>
    /// Set only by InitStoreItem and read by OnClick to fill the purchase window.
    /// </summary>
    private ExlRow Storeline;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitStoreItem(ExlRow line)
    {
        Storeline = line;
        int itemId = (int)line.GetRowField(ExlField_Item.ItemID);
        ItemName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString());
        int loyaltyCost = (int)line.GetRowField(ExlField_Item.CostAlliance);
        LoyaltyNum.text = loyaltyCost.ToQianFenHaoString();
        string name = ExlField_Item.GetItemRes(itemId);
        ItemIcon.mainTexture = GameAssetCache.LoadPrefab(name, false, true, true) as Texture;
        int quality = int.Parse(line.GetRowField(ExlField_Item.ItemQuality).ToString());
        // A quality of -1 leaves the current background. Otherwise, for example, quality 3 loads
        // Textures/CommonIcons/DJ-ditu03.
        if (!quality.Equals(-1))
        {
            bgTexture.mainTexture = Resources.Load("Textures/CommonIcons/DJ-ditu0" + quality) as Texture;
        }
    }

    private void OnClick()
    {
        GameObject Go_Chat = WorldUIMain.Instance.OpenUIWindow("Prefabs/Alliance/AllianceStoreBuyItem");
        // If OpenUIWindow returns null, the click does nothing.
        if (Go_Chat == null) return;
        AllianceStoreBuyItem BuyItem = Go_Chat.GetComponent<AllianceStoreBuyItem>();
        BuyItem.InitStoreBuyItem(Storeline);
    }
}
