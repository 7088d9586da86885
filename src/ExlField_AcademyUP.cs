/// <summary>
/// Column numbers of the research speed in the research lab's upgrade table
/// (Resources/Data/LabImprovedUP.txt; the academy is the lab, building 6): the speed in hundredths
/// of a percent and its text (a format with {0}).
/// </summary>
public class ExlField_AcademyUP
{
    public static int ResearchSpeed;
    public static int ResearchSpeedText;

    static ExlField_AcademyUP()
    {
        ExlData data = ExlDataMgr.LabImprovedUP;
        if (data != null)
        {
            data.GetFieldByName("ResearchSpeed", out ResearchSpeed);
            data.GetFieldByName("ResearchSpeedText", out ResearchSpeedText);
        }
    }
}
