/// <summary>
/// Column numbers of the barracks' upgrade table (Resources/Data/BarracksUP.txt, one row a
/// level): the training speed in hundredths of a percent and its text (a format with {0}).
/// </summary>
public class ExlField_BarracksUP
{
    public static int TrainingSpeed;
    public static int TrainingSpeedText;

    static ExlField_BarracksUP()
    {
        ExlData data = ExlDataMgr.GetDataByName("BarracksUP");
        if (data != null)
        {
            data.GetFieldByName("TrainingSpeed", out TrainingSpeed);
            data.GetFieldByName("TrainingSpeedText", out TrainingSpeedText);
        }
    }
}
