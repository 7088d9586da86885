/// <summary>
/// Column numbers of the event rank reward table (Resources/Data/RankReward.txt); Object is
/// the event kind that a row belongs to.
/// </summary>
public class ExlField_RankReward
{
    public static int Object;

    static ExlField_RankReward()
    {
        ExlData data = ExlDataMgr.RankReward;
        if (data != null)
        {
            data.GetFieldByName("Object", out Object);
        }
    }
}
