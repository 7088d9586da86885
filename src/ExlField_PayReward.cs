/// <summary>
/// Column numbers of the paid reward table (Resources/Data/PayReward.txt): one row a reward bought
/// through the store, Goods_ID the store's product id.
/// </summary>
public class ExlField_PayReward
{
    public static int Goods_ID;

    static ExlField_PayReward()
    {
        ExlData data = ExlDataMgr.PayReward;
        if (data != null)
        {
            data.GetFieldByName("Goods_ID", out Goods_ID);
        }
    }
}
