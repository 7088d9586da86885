using UnityEngine;

/// <summary>
/// The window of a resource tile on the world map: its place, and whether a march of the player
/// gathers there.
/// </summary>
public class WorldLandResUIInfo : MonoBehaviour
{
    public UILabel PositionLab;
    public GameObject MineMark;

    public WorldLandData Land;

    public void Init(WorldLandData land)
    {
        Land = land;
        WorldUnit view = World.TransformUnitToViewUnit(land.xIndex, land.yIndex);
        PositionLab.text = "X:" + view.x + " Y:" + view.y;
        MineMark.SetActive(land.res != null && land.res.roleId == Singleton<Game>.Instance.RoleId);
    }
}
