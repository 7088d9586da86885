/// <summary>
/// Named ids of the text table (Resources/Data/Text.txt) that the code asks for by name.
/// </summary>
public class ExlData_Text
{
    public enum Text_ID
    {
        ET_Rallies = 1330,
        ET_Defense = 1331,
        ET_RallyCapacity = 1332,
        ET_Consume_2 = 1333,
        ET_Consume_1 = 1335,
    }
}
