/*
 * Fills one reward row: an icon, a name label, a count label and an optional corner label.
 * InitItemList has three overloads, taking an "id:count" string, that string plus a depth, or a
 * PBReward. All three look the item up through ExlField_Item and follow the same rules for the
 * count and corner labels. SetItemNameLabPosition places the corner label from the item's format
 * value, and showfaerie fills the row with a fixed chest icon and text instead.
 */
using UnityEngine;

public class Paypackage_info : MonoBehaviour {
    public UITexture IconSpr;
    //金币多少用的
    public UILabel Goldpackage_DescLabel;
    //当前商品数量
    public UILabel GoldPackage_Count;
    //方框 象征物品状态表示
    public GameObject fangkuang;
    public UILabel ItemNameLab;


    void Start () {
    }

    void Update () {
    }

    //物品数量和等级的展示
    public void InitItemList (string itemStr) {
        // Anything other than exactly two colon-separated parts leaves id and count at 0, as with
        // "101" or "101:5:1". int.Parse throws on a non-numeric part.
        string[] strArry = itemStr.Split(':');
        int id = 0, count = 0;
        if (strArry.Length == 2) {
            id = int.Parse(strArry[0]);
            count = int.Parse(strArry[1]);
        }

        string path = ExlField_Item.GetItemRes(id);
        IconSpr.mainTexture = GameAssetCache.LoadTexture(path) as Texture;

        // When GetItemTypeState is true, the count goes into the name and the count label reads
        // x1. Otherwise the name is looked up with 0 and the label shows the count, so "101:5"
        // gives x5.
        if (ExlField_Item.GetItemTypeState(id)) {
            Goldpackage_DescLabel.text = ExlField_Item.GetItemName(id, count);
            GoldPackage_Count.text = string.Format("x{0}", 1);
        } else {
            Goldpackage_DescLabel.text = ExlField_Item.GetItemName(id, 0);
            GoldPackage_Count.text = string.Format("x{0}", count);
        }

        string showNum = ExlField_Item.GetItemShowNum(id);
        // A show-number of "-1" hides the corner label. Any other value positions the label before
        // showing it. Numeric text is formatted through GameCoinUtil.ToQianFenHaoString, and any
        // other text is shown as it stands.
        if (showNum == "-1") {//隐藏显示
            ItemNameLab.gameObject.SetActive(false);
        } else {
            int i = -1;
            SetItemNameLabPosition(ExlField_Item.GetItemFormat(id));
            ItemNameLab.gameObject.SetActive(true);
            if (int.TryParse(showNum, out i)) {
                ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(i);
            } else {
                ItemNameLab.text = showNum;
            }
        }

    }

    /// <summary>
    /// Produces the same display as the one-argument overload for the same itemStr.
    /// </summary>
    public void InitItemList (string itemStr, int depth) {
        string[] strArry = itemStr.Split(':');
        int id = 0, count = 0;
        if (strArry.Length == 2) {
            id = int.Parse(strArry[0]);
            count = int.Parse(strArry[1]);
        }

        string path = ExlField_Item.GetItemRes(id);
        IconSpr.mainTexture = GameAssetCache.LoadTexture(path) as Texture;

        if (ExlField_Item.GetItemTypeState(id)) {
            Goldpackage_DescLabel.text = ExlField_Item.GetItemName(id, count);
            GoldPackage_Count.text = string.Format("x{0}", 1);
        } else {
            Goldpackage_DescLabel.text = ExlField_Item.GetItemName(id, 0);
            GoldPackage_Count.text = string.Format("x{0}", count);
        }

        Vector3 fang = fangkuang.transform.localPosition;
        Vector3 box_Count = GoldPackage_Count.transform.localPosition;

        string showNum = ExlField_Item.GetItemShowNum(id);
        if (showNum == "-1") {//隐藏显示
            ItemNameLab.gameObject.SetActive(false);
        } else {
            int i = -1;
            SetItemNameLabPosition(ExlField_Item.GetItemFormat(id));
            ItemNameLab.gameObject.SetActive(true);
            if (int.TryParse(showNum, out i)) {
                ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(i);
            } else {
                ItemNameLab.text = showNum;
            }
        }
    }

    public void InitItemList (net_pb.PBReward reward) {
        // The icon path comes from RewardTools rather than the item table. arg1 is cast to int as
        // the item id, and arg2 is the count.
        string path = RewardTools.GetRewardIconPath(reward).ToString();
        IconSpr.mainTexture = GameAssetCache.LoadTexture(path) as Texture;

        int id = (int)reward.arg1, count = reward.arg2;

        if (ExlField_Item.GetItemTypeState(id)) {
            Goldpackage_DescLabel.text = ExlField_Item.GetItemName(id, count);
            GoldPackage_Count.text = string.Format("x{0}", 1);
        } else {
            Goldpackage_DescLabel.text = ExlField_Item.GetItemName(id, 0);
            GoldPackage_Count.text = string.Format("x{0}", count);
        }

        string showNum = ExlField_Item.GetItemShowNum(id);
        if (showNum == "-1") {//隐藏显示
            ItemNameLab.gameObject.SetActive(false);
        } else {
            int i = -1;
            SetItemNameLabPosition(ExlField_Item.GetItemFormat(id));
            ItemNameLab.gameObject.SetActive(true);
            if (int.TryParse(showNum, out i)) {
                ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(i);
            } else {
                ItemNameLab.text = showNum;
            }
        }
    }

    public void showfaerie () {
        // Sets a fixed icon and text 2915 and blanks the count label; the corner label keeps its
        // previous state.
        IconSpr.mainTexture = GameAssetCache.LoadTexture("Textures/Item/GoldChest") as Texture;
        Goldpackage_DescLabel.text = ExlDataMgr.GetText(2915);
        GoldPackage_Count.text = string.Empty;
    }
    

    private void SetItemNameLabPosition (int position) {

        // Positions 0 to 8 each pick a pivot and an offset of up to 18 horizontally and 15
        // vertically from the row center. The pivot side matches the offset side, so the label's
        // edge sits at the offset and the text extends toward the center; 4 gives a right pivot at
        // (18, -15). Other values leave the label where it was.
        switch (position) {
            case 0://中
                ItemNameLab.pivot = UIWidget.Pivot.Center;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 1://上
                ItemNameLab.pivot = UIWidget.Pivot.Center;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(0, 15, 0);
                break;
            case 2://右上角 
                ItemNameLab.pivot = UIWidget.Pivot.Right;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(18, 15, 0);
                break;
            case 3://右
                ItemNameLab.pivot = UIWidget.Pivot.Right;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(18, 0, 0);
                break;
            case 4://右下
                ItemNameLab.pivot = UIWidget.Pivot.Right;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(18, -15, 0);
                break;
            case 5://下
                ItemNameLab.pivot = UIWidget.Pivot.Center;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(0, -15, 0);
                break;
            case 6://左下
                ItemNameLab.pivot = UIWidget.Pivot.Left;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(-18, -15, 0);
                break;
            case 7://左
                ItemNameLab.pivot = UIWidget.Pivot.Left;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(-18, 0, 0);
                break;
            case 8://左上
                ItemNameLab.pivot = UIWidget.Pivot.Left;
                ItemNameLab.gameObject.transform.localPosition = new Vector3(-18, 15, 0);
                break;
        }
    }
}
