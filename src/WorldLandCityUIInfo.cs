using UnityEngine;

/// <summary>
/// The window of a city on the world map, filled from the tile already loaded: its place and
/// whose city it is.
/// </summary>
public class WorldLandCityUIInfo : MonoBehaviour
{
    public UILabel PositionLab;
    public UILabel OwnerLab;

    public WorldLandData Land;

    public void InitLocal(WorldLandData land)
    {
        Land = land;
        WorldUnit view = World.TransformUnitToViewUnit(land.xIndex, land.yIndex);
        PositionLab.text = "X:" + view.x + " Y:" + view.y;
        bool own = land.res != null && land.res.roleId == Singleton<Game>.Instance.RoleId;
        OwnerLab.text = own ? Singleton<Game>.Instance.PlayerName : string.Empty;
    }
}
