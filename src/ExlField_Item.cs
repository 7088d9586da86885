using System;
using System.Globalization;

/// <summary>
/// Column numbers of the item table (Resources/Data/Item.txt) and the item lookups. ItemName
/// and ItemDescription hold translation keys; a name of an item whose amount is part of it
/// (a resource pack) holds {0} where the amount goes. ShowNum is the text shown on the icon:
/// -1 none, a number, a text with % shown as it is, or a translation key. Cost is the gold price;
/// IFSell 1 sold in the store from the base level SellLimite until SellTime ("-1" always);
/// IFAllianceSell where the alliance store lists it (1 its normal list, 2 or more its special
/// list, 0 not sold there); QuickUse 1 used from the speed-up list at once; Arg1 to Arg3 what a
/// use gives (a speed-up's seconds, a boost item's RoleBoosts id and its count).
/// </summary>
public class ExlField_Item
{
    public static int ItemID;
    public static int ItemName;
    public static int ItemDescription;
    public static int ItemGroup;
    public static int ItemQuality;
    public static int Res;
    public static int ShowNum;
    public static int IFSell;
    public static int CostAlliance;
    public static int ItemType;
    public static int Cost;
    public static int IFAllianceSell;
    public static int SellTime;
    public static int SellLimite;
    public static int Arg1;
    public static int Arg2;
    public static int Arg3;

    /// <summary>
    /// The bag type of the fleet's items (counted by the barracks, not the item bag).
    /// </summary>
    public const int ShipItemType = 1;

    private static int Format;
    private static int QuickUse;
    private static int Rank;

    /// <summary>
    /// The item types whose amount goes into the name and whose whole stack is used at once:
    /// the resource packs.
    /// </summary>
    private static readonly int[] AmountInNameTypes = { 101, 102, 103, 104, 105, 106, 108, 109, 111 };

    static ExlField_Item()
    {
        ExlData data = ExlDataMgr.Item;
        if (data != null)
        {
            data.GetFieldByName("Cost", out Cost);
            data.GetFieldByName("IFAllianceSell", out IFAllianceSell);
            data.GetFieldByName("SellTime", out SellTime);
            data.GetFieldByName("SellLimite", out SellLimite);
            data.GetFieldByName("Arg1", out Arg1);
            data.GetFieldByName("Arg2", out Arg2);
            data.GetFieldByName("Arg3", out Arg3);
            data.GetFieldByName("ItemID", out ItemID);
            data.GetFieldByName("ItemName", out ItemName);
            data.GetFieldByName("ItemDescription", out ItemDescription);
            data.GetFieldByName("ItemGroup", out ItemGroup);
            data.GetFieldByName("ItemQuality", out ItemQuality);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("ShowNum", out ShowNum);
            data.GetFieldByName("IFSell", out IFSell);
            data.GetFieldByName("CostAlliance", out CostAlliance);
            data.GetFieldByName("ItemType", out ItemType);
            data.GetFieldByName("Format", out Format);
            data.GetFieldByName("QuickUse", out QuickUse);
            data.GetFieldByName("Rank", out Rank);
        }
    }

    private static ExlRow Row(int id)
    {
        ExlData data = ExlDataMgr.Item;
        return data == null ? null : data.GetRowById(id);
    }

    /// <summary>
    /// The translated name of an item, with count (thousands separated) in place of {0}: "{0} Oil"
    /// and 5000 give "5,000 Oil", and 0 gives "0 Oil". An unknown id gives the id in brackets.
    /// </summary>
    public static string GetItemName(int id, int count = 0)
    {
        ExlRow row = Row(id);
        if (row == null)
        {
            return "[" + id + "]";
        }
        string name = ExlDataMgr.GetTranslation(row.GetRowField(ItemName).ToString());
        return name.Replace("{0}", count.ToString("N0", CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// The icon path of an item; empty for an unknown id.
    /// </summary>
    public static string GetItemRes(int id)
    {
        ExlRow row = Row(id);
        return row == null ? string.Empty : row.GetRowField(Res).ToString();
    }

    /// <summary>
    /// The type of an item; 0 for an unknown id.
    /// </summary>
    public static int GetItemType(int id)
    {
        ExlRow row = Row(id);
        return row == null ? 0 : (int)row.GetRowField(ItemType);
    }

    /// <summary>
    /// True for a resource pack: its amount goes into the name, and a use takes the whole stack.
    /// </summary>
    public static bool GetItemTypeState(int id)
    {
        return Array.IndexOf(AmountInNameTypes, GetItemType(id)) >= 0;
    }

    /// <summary>
    /// The place of an item in the bag's order (lower first); 0 for an unknown id.
    /// </summary>
    public static int GetItemRank(int id)
    {
        ExlRow row = Row(id);
        return row == null ? 0 : (int)row.GetRowField(Rank);
    }

    /// <summary>
    /// The same as GetItemRank.
    /// </summary>
    public static int GetRankById(int id)
    {
        return GetItemRank(id);
    }

    /// <summary>
    /// The ShowNum text of an item, translated; "-1" (nothing shown) for an unknown id.
    /// </summary>
    public static string GetItemShowNum(int id)
    {
        ExlRow row = Row(id);
        return row == null ? "-1" : ExlDataMgr.GetTranslation(row.GetRowField(ShowNum).ToString());
    }

    /// <summary>
    /// Where the ShowNum text sits on the icon: 0 centre, 1 top, 2 top right, 3 right,
    /// 4 bottom right, 5 bottom, 6 bottom left, 7 left, 8 top left; 0 for an unknown id.
    /// </summary>
    public static int GetItemFormat(int id)
    {
        ExlRow row = Row(id);
        return row == null ? 0 : (int)row.GetRowField(Format);
    }

    /// <summary>
    /// The quality of an item (1 white to 5 gold); 0 for an unknown id.
    /// </summary>
    public static int GetItemQua(int id)
    {
        ExlRow row = Row(id);
        return row == null ? 0 : (int)row.GetRowField(ItemQuality);
    }

    /// <summary>
    /// The background of an item's icon, which follows its quality; 0 for an unknown id.
    /// </summary>
    public static int GetDiTu(int id)
    {
        return GetItemQua(id);
    }

    /// <summary>
    /// The gold price of one of an item; 0 for an unknown id.
    /// </summary>
    public static int GetItemCost(int id)
    {
        ExlRow row = Row(id);
        return row == null ? 0 : (int)row.GetRowField(Cost);
    }

    /// <summary>
    /// True for an item that is used at once from a list (QuickUse 1), such as a speed-up.
    /// </summary>
    public static bool GetQuickUseById(int id)
    {
        ExlRow row = Row(id);
        return row != null && (int)row.GetRowField(QuickUse) == 1;
    }
}
