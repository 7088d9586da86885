/// <summary>
/// What a fleet formation is doing (S2CWarShipFormation.state).
/// </summary>
public enum FormationState
{
    FREE = 0,
    GOOUT = 1,
    RALLY = 2,
    ASSEMBLE = 3,
    DEFEND = 4,
    REPAIRE = 5,
}
