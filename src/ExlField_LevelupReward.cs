/// <summary>
/// Column numbers of the level-up reward table (Resources/Data/LevelupReward.txt): one row the
/// items a building (BuildID) gives on reaching a level, in ten slots ItemID_n/Count_n
/// (n = 1..10; an ItemID of -1 is an empty slot).
/// </summary>
public class ExlField_LevelupReward
{
    public static int BuildID;
    public static int Level;
    public static int[] ItemID = new int[10];
    public static int[] Count = new int[10];

    static ExlField_LevelupReward()
    {
        ExlData data = ExlDataMgr.LevelupReward;
        if (data != null)
        {
            data.GetFieldByName("BuildID", out BuildID);
            data.GetFieldByName("Level", out Level);
            for (int slot = 0; slot < ItemID.Length; slot++)
            {
                data.GetFieldByName("ItemID_" + (slot + 1), out ItemID[slot]);
                data.GetFieldByName("Count_" + (slot + 1), out Count[slot]);
            }
        }
    }
}
