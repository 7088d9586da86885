/// <summary>
/// Column numbers of the hospital's upgrade table (Resources/Data/HospitalUP.txt, one row a
/// level): the hospital capacity and its text (a format with {0}).
/// </summary>
public class ExlField_HospitalUP
{
    public static int HospitalCapacity;
    public static int HospitalCapacityText;

    static ExlField_HospitalUP()
    {
        ExlData data = ExlDataMgr.GetDataByName("HospitalUP");
        if (data != null)
        {
            data.GetFieldByName("HospitalCapacity", out HospitalCapacity);
            data.GetFieldByName("HospitalCapacityText", out HospitalCapacityText);
        }
    }
}
