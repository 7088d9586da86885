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

    public ShipFactoryUI Factory;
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

    public void InitWarShipList(ExlRow shipRow, ShipFactoryUI factory)
    {
        ShipRow = shipRow;
        Factory = factory;
        warShipId = (int)shipRow.GetRowField(ExlField_Ship.ShipId);
        warShipType = int.Parse(shipRow.GetRowField(ExlField_Ship.ShipType).ToString());
        curShipUnlockId = (int)shipRow.GetRowField(ExlField_Ship.UnlockId);
        NameLab.text = ExlField_Ship.GetShipName(warShipId);
        Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_Ship.GetShipIcon(warShipId), false, true, true);
        InitS2CBarrackListInfo();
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

    /// <summary>
    /// Fills the yard's pages with this ship.
    /// </summary>
    public void GetInfo()
    {
        S2CTroopInfo troop = Game.BarrackMgr.GetS2CTroopInfoById(warShipId);
        Factory.SetInfoShow(ShipRow, troop, troop != null, JudgeIsUnLock(NextShipId()));
    }

    /// <summary>
    /// Colours the yard's carousel for this ship: its type when unlocked, grey when locked.
    /// </summary>
    public void SetBgColor()
    {
        Factory.SetBgColor(JudgeIsUnLock(warShipId) ? warShipType : 0);
    }

    /// <summary>
    /// The next ship of the same type in the Ship table; 0 after the last.
    /// </summary>
    private int NextShipId()
    {
        ExlData ships = ExlDataMgr.Ship;
        bool passed = false;
        for (int i = 0; i < ships.GetRowCount(); i++)
        {
            ExlRow row = ships.GetRowByIndex(i);
            if (int.Parse(row.GetRowField(ExlField_Ship.ShipType).ToString()) != warShipType)
            {
                continue;
            }
            int id = (int)row.GetRowField(ExlField_Ship.ShipId);
            if (passed)
            {
                return id;
            }
            passed = id == warShipId;
        }
        return 0;
    }
}
