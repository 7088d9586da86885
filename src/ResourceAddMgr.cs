using UnityEngine;

/// <summary>
/// Puts graphics of the Resources table on city buildings: a row names a prefab (Prefab column)
/// and, for a building's own look, the building type (Type) and the level from which it is used
/// (Level). Each graphic is held by a ResourceMgr made under the building.
/// </summary>
public class ResourceAddMgr
{
    /// <summary>
    /// Gives the building its look for the type at the level; null when the table has none.
    /// </summary>
    public static ResourceMgr AddRes(GameObject parent, EReFunctionType type, int level, int state)
    {
        return Create(parent, GetResRow(parent, type, level, state), state);
    }

    /// <summary>
    /// Puts the graphic of a Resources row (an effect) on the object; null when there is no row.
    /// </summary>
    public static ResourceMgr AddRes(GameObject parent, int resId, int state = 0)
    {
        return Create(parent, ExlDataMgr.Resources.GetRowById(resId), state);
    }

    /// <summary>
    /// The row of the type's look at the level: the one of the highest Level not above it.
    /// </summary>
    public static ExlRow GetResRow(GameObject parent, EReFunctionType type, int level, int state)
    {
        ExlRow found = null;
        int foundLevel = int.MinValue;
        ExlData data = ExlDataMgr.Resources;
        for (int i = 0; i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            int rowLevel = (int)row.GetRowField(ExlField_Resources.Level);
            if ((int)row.GetRowField(ExlField_Resources.Type) == (int)type && rowLevel <= level && rowLevel > foundLevel)
            {
                found = row;
                foundLevel = rowLevel;
            }
        }
        return found;
    }

    private static ResourceMgr Create(GameObject parent, ExlRow row, int state)
    {
        if (row == null)
        {
            return null;
        }
        ResourceMgr mgr = NGUITools.AddChild<ResourceMgr>(parent);
        mgr.SetRes(row, state);
        return mgr;
    }
}
