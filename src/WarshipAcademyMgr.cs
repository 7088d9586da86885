using System.Collections.Generic;

/// <summary>
/// The ship weapons that the player unlocked (Game.WarshipAcademyMgr).
/// </summary>
public class WarshipAcademyMgr
{
    public List<int> UnlockShipWeaponList = new List<int>();
}
