using UnityEngine;

/// <summary>
/// The window for keeping a place of the map as a bookmark: its coordinates and a name the
/// player may change.
/// </summary>
public class WorldCollectEditUI : MonoBehaviour
{
    public UILabel PositionLab;
    public UIInput NameInput;

    public int X;
    public int Y;

    public void Init(int x, int y, string name)
    {
        X = x;
        Y = y;
        WorldUnit view = World.TransformUnitToViewUnit(x, y);
        PositionLab.text = "X:" + view.x + " Y:" + view.y;
        NameInput.value = name;
    }
}
