/// <summary>
/// Column numbers of the city graphics table (Resources/Data/Resources.txt): one row a prefab,
/// with the building type (Type, 0 for an effect) and the level from which it is its look.
/// </summary>
public class ExlField_Resources
{
    public static int ID;
    public static int Type;
    public static int Level;
    public static int Prefab;

    static ExlField_Resources()
    {
        ExlData data = ExlDataMgr.Resources;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Type", out Type);
            data.GetFieldByName("Level", out Level);
            data.GetFieldByName("Prefab", out Prefab);
        }
    }
}
