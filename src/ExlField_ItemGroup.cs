/// <summary>
/// Column numbers of the item group table (Resources/Data/ItemGroup.txt), one row a bag tab.
/// </summary>
public class ExlField_ItemGroup
{
    public static int GroupName;

    static ExlField_ItemGroup()
    {
        ExlData data = ExlDataMgr.ItemGroup;
        if (data != null)
        {
            data.GetFieldByName("GroupName", out GroupName);
        }
    }
}
