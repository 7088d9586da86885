/// <summary>
/// City building types; the number is the building's type id (S2CBuildingInfo.type, the
/// BuildingID of the Building table; net_pb.PBBuildingType names the same numbers). The
/// first-commit code names some by number: the base is 1, the dock 2, its artillery 3, the radar
/// 4, the research lab 6, the uranium, oil and power buildings 10 to 12, and the battleship,
/// cruiser and destroyer yards 31 to 33.
/// </summary>
public enum BuildingType
{
    CVBase = 1,
    Dock = 2,
    ArtiDock = 3,
    Radar = 4,
    Storehouse = 5,
    ImprovedLab = 6,
    Barracks = 7,
    Marketplace = 8,
    AircraftFactory = 9,
    NuclearReactor = 10,
    OilRig = 11,
    PowerPlant = 12,
    Quarry = 13,
    Villa = 14,
    // The first-commit code opens the hall of war for ArmTower and describes it by HallOfWar:
    // both name the Building table's hall of war, 16.
    ArmTower = 16,
    HallOfWar = 16,
    Alliance = 17,
    GiftBuilding = 18,
    LotteryBuilding = 19,
    RadioActivity = 20,
    AirShip = 21,
    AirShipDetailsBuilding = 22,
    ResearchInstitute = 23,
    WarshipLab = 24,
    StrengthenAcademy = 25,
    Factory = 26,
    shipyard = 27,
    // The hall of war lists rows once DockArti is unlocked, and the alliance opens it once ArtiDock
    // is: the first-commit code opens DockArtiUI for ArtiDock, so both name building 3.
    DockArti = 3,
    Farm = 29,
    Loggingcamp = 30,
    BattleshipFactory = 31,
    CruiserShipFactory = 32,
    DestoryShipFactory = 33,
    Mine = 34,
}
