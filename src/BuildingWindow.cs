using net_pb;
using UnityEngine;

/// <summary>
/// What the windows of the city's buildings share: the building shown, with its name and level.
/// </summary>
public class BuildingWindow : MonoBehaviour
{
    public UILabel NameLab;
    public UILabel LevelLab;

    public S2CBuildingInfo Building;

    protected void ShowBuilding(S2CBuildingInfo building)
    {
        Building = building;
        ExlRow row = ExlDataMgr.Building.GetRowById(building.type);
        NameLab.text = row == null ? string.Empty : ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Building.BuildingName).ToString());
        LevelLab.text = ExlDataMgr.GetText(2000173) + building.level;
    }
}
