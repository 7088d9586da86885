using UnityEngine;

/// <summary>
/// The window for sending a scout to a tile: the title, the place, the level of what stands
/// there (-1 unknown), and whose it is.
/// </summary>
public class WorldScoutUI : MonoBehaviour
{
    public UILabel TitleLab;
    public UILabel PositionLab;
    public UILabel LevelLab;

    public int X;
    public int Y;
    public int Level;
    /// <summary>
    /// Set when the target is a player's city rather than a tile.
    /// </summary>
    public bool IsCity;
    public long RoleId;

    public void Init(string title, int x, int y, int level, bool isCity, long roleId)
    {
        X = x;
        Y = y;
        Level = level;
        IsCity = isCity;
        RoleId = roleId;
        TitleLab.text = title;
        WorldUnit view = World.TransformUnitToViewUnit(x, y);
        PositionLab.text = "X:" + view.x + " Y:" + view.y;
        LevelLab.gameObject.SetActive(level >= 0);
        LevelLab.text = level.ToString();
    }
}
