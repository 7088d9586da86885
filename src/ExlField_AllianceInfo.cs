/// <summary>
/// The alliance message table (Resources/Data/AllianceInfo.txt): one row a message id, Text the
/// translation key of a format text ({0}, {1} the message's arguments), e.g. where a gift came
/// from.
/// </summary>
public class ExlField_AllianceInfo
{
    private static int Text;

    static ExlField_AllianceInfo()
    {
        ExlData data = ExlDataMgr.GetDataByName("AllianceInfo");
        if (data != null)
        {
            data.GetFieldByName("Text", out Text);
        }
    }

    /// <summary>
    /// The translated format text of a message id; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetText(int id)
    {
        ExlData data = ExlDataMgr.GetDataByName("AllianceInfo");
        ExlRow row = data == null ? null : data.GetRowById(id);
        if (row == null)
        {
            return "[" + id + "]";
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(Text).ToString());
    }
}
