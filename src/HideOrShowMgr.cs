using System.Collections.Generic;

/// <summary>
/// Parts of the screens that the server switches off by id (10000 the wonder's guess buttons).
/// </summary>
public class HideOrShowMgr
{
    /// <summary>The ids of the parts that are hidden.</summary>
    public List<int> HiddenIds = new List<int>();

    public bool GetIfShowByID(int id)
    {
        return !HiddenIds.Contains(id);
    }
}
