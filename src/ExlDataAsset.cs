/// <summary>
/// A loaded data file that holds one table.
/// </summary>
public class ExlDataAsset
{
    private ExlData data;

    public ExlDataAsset(ExlData data)
    {
        this.data = data;
    }

    public ExlData GetExlData()
    {
        return data;
    }
}
