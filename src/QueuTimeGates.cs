/// <summary>
/// Gate state a building queue carries in its args (CityJianGold): the gold gate is about to open or open.
/// </summary>
public enum QueuTimeGates
{
    PreparOpenGate = 1,
    ApproOpenGate = 2,
}
