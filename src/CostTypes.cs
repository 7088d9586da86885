/// <summary>
/// What an instant gold cost pays for (ItemInstantCost table): time or a missing resource.
/// </summary>
public enum CostTypes
{
    TIME = 0,
    SILVER = 1,
    STONE = 2,
    WOOD = 3,
}
