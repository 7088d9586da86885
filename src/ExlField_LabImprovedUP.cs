/// <summary>
/// Column numbers of the research lab's upgrade table (Resources/Data/LabImprovedUP.txt, one row
/// a level): ID the level (the table's first column) and the level list's info value.
/// </summary>
public class ExlField_LabImprovedUP
{
    public static int ID;
    public static int Info_1;

    static ExlField_LabImprovedUP()
    {
        ExlData data = ExlDataMgr.LabImprovedUP;
        if (data != null)
        {
            data.GetFieldByName("Level", out ID);
            data.GetFieldByName("Info_1", out Info_1);
        }
    }
}
