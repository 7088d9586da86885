/// <summary>
/// Column numbers of the alliance gift table (Resources/Data/AllianceGift.txt) and the gift
/// lookups. A gift is found by its kind (QualityID) and level; GiftQuality holds the translation
/// key of its name.
/// </summary>
public class ExlField_AllianceGift
{
    public static int GiftID;
    public static int QualityID;
    public static int Gift_Lv;
    public static int GiftQuality;
    public static int Icon;

    private static int GiftExp;

    static ExlField_AllianceGift()
    {
        ExlData data = ExlDataMgr.AllianceGift;
        if (data != null)
        {
            data.GetFieldByName("GiftID", out GiftID);
            data.GetFieldByName("QualityID", out QualityID);
            data.GetFieldByName("Gift_Lv", out Gift_Lv);
            data.GetFieldByName("GiftQuality", out GiftQuality);
            data.GetFieldByName("Icon", out Icon);
            data.GetFieldByName("GiftExp", out GiftExp);
        }
    }

    private static ExlRow Row(int giftId)
    {
        ExlData data = ExlDataMgr.AllianceGift;
        return data == null ? null : data.GetRowById(giftId);
    }

    /// <summary>
    /// The translated name of a gift; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetGiftName(int giftId)
    {
        ExlRow row = Row(giftId);
        if (row == null)
        {
            return "[" + giftId + "]";
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(GiftQuality).ToString());
    }

    /// <summary>
    /// The alliance gift experience that opening a gift gives; 0 for an unknown id.
    /// </summary>
    public static int GetGiftExp(int giftId)
    {
        ExlRow row = Row(giftId);
        return row == null ? 0 : (int)row.GetRowField(GiftExp);
    }

    /// <summary>
    /// The icon path of an alliance gift; empty for an unknown id.
    /// </summary>
    public static string GetGiftIcon(int giftId)
    {
        ExlRow row = Row(giftId);
        return row == null ? string.Empty : row.GetRowField(Icon).ToString();
    }
}
