using System.Collections.Generic;

/// <summary>
/// One row of a data table: a boxed int, float or string a column.
/// </summary>
public class ExlRow
{
    public List<object> FieldList = new List<object>();

    public object GetRowField(int index)
    {
        return FieldList[index];
    }
}
