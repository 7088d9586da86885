/// <summary>
/// Column numbers of the unlock research table (Resources/Data/Unlock.txt): name translation
/// key and the level that its building needs.
/// </summary>
public class ExlField_Unlock
{
    public static int UnlockName;
    public static int NeedLevel;

    static ExlField_Unlock()
    {
        ExlData data = ExlDataMgr.Unlock;
        if (data != null)
        {
            data.GetFieldByName("UnlockName", out UnlockName);
            data.GetFieldByName("NeedLevel", out NeedLevel);
        }
    }
}
