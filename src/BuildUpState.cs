/// <summary>
/// What the requirement check (CityBuildNeedChecker.CheckBuildUpState) reports; the values are the
/// button states of the upgrade panels (CommonBuildingUpUIMgr.Init, CityBuildingUIMgr's
/// TodoCommanderUI.ACTIVETYPE): 0 no button, 1 and 2 only the gold button, 3 both buttons.
/// The check gives ResourceCanUpgrade when the resources are there but no builder is free, and
/// NeedQueue when the resources are there and a builder is free (the upgrade takes the queue).
/// </summary>
public enum BuildUpState
{
    NeedBuilding = 0,
    ResourceCanUpgrade = 1,
    NeedResource = 2,
    NeedQueue = 3,
    NeedGoldFixItem = 4,
}
