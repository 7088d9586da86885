/// <summary>
/// The buff name table (Resources/Data/Buffers.txt): one row a buff (BuffID, the BuffID of a
/// plane buff entry) and the translation key of its name (BuffName).
/// </summary>
public class ExlField_Buffers
{
    private static int BuffName;

    static ExlField_Buffers()
    {
        ExlData data = ExlDataMgr.GetDataByName("Buffers");
        if (data != null)
        {
            data.GetFieldByName("BuffName", out BuffName);
        }
    }

    /// <summary>
    /// The translated name of a buff; an unknown id gives the id in brackets.
    /// </summary>
    public static string GetBuffName(int buffId)
    {
        ExlData data = ExlDataMgr.GetDataByName("Buffers");
        ExlRow row = data == null ? null : data.GetRowById(buffId);
        return row == null ? "[" + buffId + "]" : ExlDataMgr.GetTranslation(row.GetRowField(BuffName).ToString());
    }
}
