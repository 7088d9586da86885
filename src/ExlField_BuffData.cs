/// <summary>
/// Column numbers of the plane buff table (Resources/Data/BuffData.txt) and the target lookup:
/// one row a buff a plane may carry, Obj whom it works on (1 the enemy, as an attack; 2 the own
/// fleet).
/// </summary>
public class ExlField_BuffData
{
    private static int Obj;
    private static int BuffID;

    static ExlField_BuffData()
    {
        ExlData data = ExlDataMgr.GetDataByName("BuffData");
        if (data != null)
        {
            data.GetFieldByName("Obj", out Obj);
            data.GetFieldByName("BuffID", out BuffID);
        }
    }

    /// <summary>
    /// Whom a plane buff works on (1 the enemy, 2 the own fleet); 0 for an unknown id.
    /// </summary>
    public static int GetBufferObjById(int id)
    {
        ExlData data = ExlDataMgr.GetDataByName("BuffData");
        ExlRow row = data == null ? null : data.GetRowById(id);
        return row == null ? 0 : (int)row.GetRowField(Obj);
    }

    /// <summary>
    /// The buff (a Buffers id) that a plane buff entry gives; 0 for an unknown id.
    /// </summary>
    public static int GetBuffIDById(int id)
    {
        ExlData data = ExlDataMgr.GetDataByName("BuffData");
        ExlRow row = data == null ? null : data.GetRowById(id);
        return row == null ? 0 : (int)row.GetRowField(BuffID);
    }
}
