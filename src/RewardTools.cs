using net_pb;

/// <summary>
/// Name, icon and amount of a reward. An item reward (type 7) is the item arg1, arg2 of it; a
/// resource reward (type 1 gold, 2 uranium, 3 electric, 4 oil) is arg1 of the resource, shown as
/// its item 10001 to 10004.
/// </summary>
public class RewardTools
{
    private const int ItemReward = 7;
    private const int ResourceItemBase = 10000;

    private static bool IsResource(PBReward reward)
    {
        return reward.type >= 1 && reward.type <= 4;
    }

    /// <summary>
    /// The item that stands for the reward; 0 for a reward type that has none.
    /// </summary>
    private static int ItemOf(PBReward reward)
    {
        if (reward.type == ItemReward)
        {
            return (int)reward.arg1;
        }
        return IsResource(reward) ? ResourceItemBase + reward.type : 0;
    }

    private static long AmountOf(PBReward reward)
    {
        return IsResource(reward) ? reward.arg1 : reward.arg2;
    }

    public static string GetRewardIconPath(PBReward reward)
    {
        return ExlField_Item.GetItemRes(ItemOf(reward));
    }

    /// <summary>
    /// The plain name of what the reward gives.
    /// </summary>
    public static string GetRewardNameLab(PBReward reward)
    {
        return ExlField_Item.GetItemName(ItemOf(reward), 0);
    }

    /// <summary>
    /// The name as a reward row shows it: a resource pack or a resource carries its amount in
    /// the name ("5,000 Oil"), anything else only its name.
    /// </summary>
    public static string GetRewardText(PBReward reward)
    {
        int item = ItemOf(reward);
        if (IsResource(reward) || ExlField_Item.GetItemTypeState(item))
        {
            return ExlField_Item.GetItemName(item, (int)AmountOf(reward));
        }
        return ExlField_Item.GetItemName(item, 0);
    }

    /// <summary>
    /// The count a reward row shows next to the name: 1 when the amount is already in the name,
    /// else the amount.
    /// </summary>
    public static long GetRewardCount(PBReward reward)
    {
        if (IsResource(reward) || ExlField_Item.GetItemTypeState(ItemOf(reward)))
        {
            return 1;
        }
        return AmountOf(reward);
    }
}
