/// <summary>
/// Column numbers of the unlock research table (Resources/Data/Unlock.txt): name translation
/// key, the level that its building needs, what it opens (UnlockType 1 a warship, 2 a ship
/// weapon; SorWID its id) and its icon.
/// </summary>
public class ExlField_Unlock
{
    public static int UnlockName;
    public static int NeedLevel;
    public static int UnlockType;
    public static int SorWID;
    public static int Res;

    static ExlField_Unlock()
    {
        ExlData data = ExlDataMgr.Unlock;
        if (data != null)
        {
            data.GetFieldByName("UnlockType", out UnlockType);
            data.GetFieldByName("SorWID", out SorWID);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("UnlockName", out UnlockName);
            data.GetFieldByName("NeedLevel", out NeedLevel);
        }
    }
}
