using UnityEngine;

/// <summary>
/// Holds one graphic of the Resources table on a building (its look, or an effect): the prefab
/// of the row, made under this object. Its named parts (ResourceItem) can be shown or hidden.
/// </summary>
public class ResourceMgr : MonoBehaviour
{
    /// <summary>
    /// The Resources row shown; 0 before any.
    /// </summary>
    public int ResId;
    /// <summary>
    /// What the building was doing (its build state) when the graphic was set.
    /// </summary>
    public int State;

    private GameObject graphic;

    public void SetRes(ExlRow row, int state)
    {
        State = state;
        ResId = (int)row.GetRowField(ExlField_Resources.ID);
        if (graphic != null)
        {
            Destroy(graphic);
            graphic = null;
        }
        GameObject prefab = GameAssetCache.LoadPrefab(row.GetRowField(ExlField_Resources.Prefab).ToString(), false, true, true) as GameObject;
        if (prefab != null)
        {
            graphic = NGUITools.AddChild(gameObject, prefab);
        }
    }

    /// <summary>
    /// Shows the graphic of the Resources row with the id; nothing changes without such a row.
    /// </summary>
    public void SetRes(int resId, int state)
    {
        ExlRow row = ExlDataMgr.Resources.GetRowById(resId);
        if (row != null)
        {
            SetRes(row, state);
        }
    }

    /// <summary>
    /// The part of the graphic with the name, or null.
    /// </summary>
    public ResourceItem GetResItemByResName(string name)
    {
        foreach (ResourceItem item in GetComponentsInChildren<ResourceItem>(true))
        {
            if (item.name == name)
            {
                return item;
            }
        }
        return null;
    }
}
