using UnityEngine;

/// <summary>
/// One aircraft slot of a carrier: the plane's picture, name, level and how many planes the
/// slot carries at that level. A plane id of -1 (or no row) is an empty slot.
/// </summary>
public class DockSelectACPlaneList : MonoBehaviour
{
    public UITexture Icon;
    public UILabel NameLab;
    public UILabel LevelLab;
    public UILabel NumLab;
    public GameObject Content;

    /// <summary>
    /// Shows a pirate carrier's plane, read from the AirPlane table at the given level.
    /// </summary>
    public void InitPlaneInPirate(int planeId, int level)
    {
        ExlRow row = ExlDataMgr.AirPlane == null ? null : ExlDataMgr.AirPlane.GetRowById(planeId);
        bool filled = planeId > 0 && row != null;
        if (Content != null) Content.SetActive(filled);
        if (!filled)
        {
            if (NameLab != null) NameLab.text = string.Empty;
            if (LevelLab != null) LevelLab.text = string.Empty;
            if (NumLab != null) NumLab.text = string.Empty;
            return;
        }
        if (Icon != null) Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(planeId));
        if (NameLab != null) NameLab.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AirPlane.PlaneName).ToString());
        if (LevelLab != null) LevelLab.text = ExlDataMgr.GetText(2000051) + level;
        if (NumLab != null) NumLab.text = "x" + ExlField_AirPlane.GetAirPlaneNum(planeId, level);
    }
}
