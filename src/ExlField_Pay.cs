/// <summary>
/// Column numbers of the store pack table (Resources/Data/Pay.txt) and the limit lookup: one row a
/// pack (PayID), the store tab it is in (DealType), the store's product id (Goods_ID), Limit 1
/// for a pack that is no longer sold, its icon (Res), hot mark, price text, gold, and the bonus
/// gold: Bouns_f always, bouns_d until the date bouns_d_ts.
/// </summary>
public class ExlField_Pay
{
    public static int PayID;
    public static int DealType;
    public static int Goods_ID;
    public static int Limit;
    public static int Res;
    public static int Hot;
    public static int Pay;
    public static int Getgold;
    public static int Bouns_f;
    public static int bouns_d;
    public static int bouns_d_ts;

    static ExlField_Pay()
    {
        ExlData data = ExlDataMgr.Pay;
        if (data != null)
        {
            data.GetFieldByName("PayID", out PayID);
            data.GetFieldByName("DealType", out DealType);
            data.GetFieldByName("Goods_ID", out Goods_ID);
            data.GetFieldByName("Limit", out Limit);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("Hot", out Hot);
            data.GetFieldByName("Pay", out Pay);
            data.GetFieldByName("Getgold", out Getgold);
            data.GetFieldByName("Bouns_f", out Bouns_f);
            data.GetFieldByName("bouns_d", out bouns_d);
            data.GetFieldByName("bouns_d_ts", out bouns_d_ts);
        }
    }

    /// <summary>
    /// 1 for a pack that is no longer sold, 0 for one on sale or an unknown id.
    /// </summary>
    public static int GetLimit(int payId)
    {
        ExlData data = ExlDataMgr.Pay;
        ExlRow row = data == null ? null : data.GetRowById(payId);
        return row == null ? 0 : (int)row.GetRowField(Limit);
    }

    /// <summary>
    /// The icon path of a pack; empty for an unknown id.
    /// </summary>
    public static string Get_Res(int payId)
    {
        ExlData data = ExlDataMgr.Pay;
        ExlRow row = data == null ? null : data.GetRowById(payId);
        return row == null ? string.Empty : row.GetRowField(Res).ToString();
    }
}
