/// <summary>
/// What a fleet formation is doing (S2CWarShipFormation.state).
/// </summary>
public enum FormationState
{
    // The values the dock uses (DockFormationlist lets 0-3 sail and shows 3 as damaged; the
    // FormationState_ texts): no carrier, in port, guarding, damaged, at sea, in a rally.
    FREE = 0,
    ASSEMBLE = 1,
    DEFEND = 2,
    REPAIRE = 3,
    GOOUT = 4,
    RALLY = 5,
}
