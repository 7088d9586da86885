/// <summary>
/// A point on the world map; land, unit, view or pixel coordinates depending on the World
/// transform that made it.
/// </summary>
public class WorldUnit
{
    public int x;
    public int y;

    public WorldUnit(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
