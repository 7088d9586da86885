using UnityEngine;

/// <summary>
/// The shipyard's page of a ship the player has not unlocked: the ship, what research unlocks it
/// (the Unlock table row of the ship's UnlockId) and the yard level that research needs.
/// </summary>
public class ShipFactoryWarShipLock : MonoBehaviour
{
    public UILabel NameLab;
    public UITexture Icon;
    public UILabel UnlockLab;

    public int ShipId;
    public ExlRow ShipRow;
    /// <summary>
    /// Whether the ship after this one is unlocked already.
    /// </summary>
    public bool NextIsUnLock;

    public void Init(int shipId, ExlRow shipRow, bool nextIsUnLock)
    {
        ShipId = shipId;
        ShipRow = shipRow;
        NextIsUnLock = nextIsUnLock;
        NameLab.text = ExlField_Ship.GetShipName(shipId);
        Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_Ship.GetShipIcon(shipId), false, true, true);
        ExlRow unlockRow = ExlDataMgr.Unlock.GetRowById((int)shipRow.GetRowField(ExlField_Ship.UnlockId));
        UnlockLab.text = unlockRow == null ? string.Empty : ExlDataMgr.GetTranslation(unlockRow.GetRowField(ExlField_Unlock.UnlockName).ToString());
    }

    /// <summary>
    /// True when the yard of the ship type (1 battleships, 2 cruisers, 3 destroyers) stands at
    /// the level that the unlocking research needs (its NeedLevel).
    /// </summary>
    public static bool CheckLevelIsOk(int unlockId, int shipType)
    {
        ExlRow unlockRow = ExlDataMgr.Unlock.GetRowById(unlockId);
        if (unlockRow == null)
        {
            return false;
        }
        int yard = (int)BuildingType.BattleshipFactory + shipType - 1;
        return Game.CityMgr.BuildLevel((BuildingType)yard) >= (int)unlockRow.GetRowField(ExlField_Unlock.NeedLevel);
    }
}
