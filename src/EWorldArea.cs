/// <summary>
/// Resource field kinds a march can gather on.
/// </summary>
public enum EWorldArea
{
    RESOURCE_FOOD = 1,
    RESOURCE_WOOD = 2,
    RESOURCE_MINE = 3,
    RESOURCE_LAND = 4,
}
