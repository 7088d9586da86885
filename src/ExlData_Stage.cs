/// <summary>
/// Named ids of the text table (Resources/Data/Text.txt) for the carrier level-up screen.
/// </summary>
public class ExlData_Stage
{
    public enum Stage_ID
    {
        ETAC_CV_Base_level_Info = 2000052,
    }
}
