/// <summary>
/// Column numbers of the hall of war's upgrade table (Resources/Data/HallofWarUP.txt, one row a
/// level): ID the level (the table's first column), the rally capacity with its text (a format with
/// {0}) and the extra text of a level ("0" none).
/// </summary>
public class ExlField_HallOfWarUP
{
    public static int ID;
    public static int RallyCapacity;
    public static int RallyCapacityText;
    public static int Extra;

    static ExlField_HallOfWarUP()
    {
        ExlData data = ExlDataMgr.HallofWarUP;
        if (data != null)
        {
            data.GetFieldByName("Level", out ID);
            data.GetFieldByName("RallyCapacity", out RallyCapacity);
            data.GetFieldByName("RallyCapacityText", out RallyCapacityText);
            data.GetFieldByName("Extra", out Extra);
        }
    }
}
