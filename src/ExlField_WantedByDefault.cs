/// <summary>
/// Column numbers of the default wanted pirate table (Resources/Data/WantedByDefault.txt) and its
/// lookup: one row a slot of the wanted list (1 on) and the pirate (a PirateData id) it shows while
/// the base is too low for the player's own list.
/// </summary>
public class ExlField_WantedByDefault
{
    private static int PirateID;

    static ExlField_WantedByDefault()
    {
        ExlData data = ExlDataMgr.GetDataByName("WantedByDefault");
        if (data != null)
        {
            data.GetFieldByName("PirateID", out PirateID);
        }
    }

    /// <summary>
    /// The pirate a wanted list slot shows by default; 0 for an unknown slot.
    /// </summary>
    public static int GetPirateID(int slot)
    {
        ExlData data = ExlDataMgr.GetDataByName("WantedByDefault");
        ExlRow row = data == null ? null : data.GetRowById(slot);
        return row == null ? 0 : (int)row.GetRowField(PirateID);
    }
}
