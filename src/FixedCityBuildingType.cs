/// <summary>
/// City building types (the BuildingType ids) that have their own upgrade tables; the hospital,
/// wall and abyss are not in BuildingType.
/// </summary>
public enum FixedCityBuildingType
{
    EBase = 1,
    EWatchTower = 4,
    EAcademy = 6,
    EBarracks = 7,
    EMarketplace = 8,
    ENuclear = 10,
    EOil = 11,
    EElectricity = 12,
    EEconomyCenter = 13,
    EVilla = 14,
    EHallOfWar = 16,
    EFarmland = 29,
    ESawmill = 30,
    EOven = 34,
    EHospital = 35,
    EWall = 36,
    EAbyss = 37,
}
