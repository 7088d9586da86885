using net_pb;
using UnityEngine;

/// <summary>
/// One ship in the shipyard's ship carousel: its picture, name and how many the player has. When
/// it comes to the middle it fills the yard's pages (GetInfo).
/// </summary>
public class ShipFactoryList : MonoBehaviour
{
    public UITexture Icon;
    public UILabel NameLab;
    public UILabel CountLab;
    public GameObject LockMark;

    public ExlRow ShipRow;
    public int warShipId;
    /// <summary>
    /// 1 battleship, 2 cruiser, 3 destroyer.
    /// </summary>
    public int warShipType;
    /// <summary>
    /// The Unlock table row of the research that unlocks the ship.
    /// </summary>
    public int curShipUnlockId;

    /// <summary>
    /// True when the player has unlocked the ship (the barracks lists it).
    /// </summary>
    public static bool JudgeIsUnLock(int shipId)
    {
        return Game.BarrackMgr.GetS2CTroopInfoById(shipId) != null;
    }

    /// <summary>
    /// Shows how many of the ship the player has now, and whether it is locked.
    /// </summary>
    public void InitS2CBarrackListInfo()
    {
        S2CTroopInfo troop = Game.BarrackMgr.GetS2CTroopInfoById(warShipId);
        LockMark.SetActive(troop == null);
        CountLab.text = GameCoinUtil.ToQianFenHaoString(troop == null ? 0 : troop.count);
    }
}
