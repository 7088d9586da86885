using net_pb;
using UnityEngine;

/// <summary>
/// The shipyard's page of an unlocked ship: the ship and how many the player has; its upgrade
/// view (turning ships into the next rank) opens and closes on top.
/// </summary>
public class ShipFactoryWarShipUnLock : MonoBehaviour
{
    public UILabel NameLab;
    public UITexture Icon;
    public UILabel CountLab;
    public GameObject UpgradePanel;

    public int ShipId;
    public ExlRow ShipRow;
    public S2CTroopInfo Troop;
    public bool NextIsUnLock;
    /// <summary>
    /// True when the page was opened to upgrade straight away.
    /// </summary>
    public bool ForUpgrade;

    public void Init(int shipId, ExlRow shipRow, S2CTroopInfo troop, bool nextIsUnLock)
    {
        ShipRow = shipRow;
        NextIsUnLock = nextIsUnLock;
        ForUpgrade = false;
        Show(shipId, troop);
    }

    /// <summary>
    /// Opens the page on the player's ships of a type; forUpgrade marks it opened to upgrade them.
    /// </summary>
    public void Init(int shipId, S2CTroopInfo troop, bool nextIsUnLock, bool forUpgrade)
    {
        ShipRow = ExlDataMgr.Ship.GetRowById(shipId);
        NextIsUnLock = nextIsUnLock;
        ForUpgrade = forUpgrade;
        Show(shipId, troop);
    }

    public void OnClickUpgrade()
    {
        UpgradePanel.SetActive(true);
    }

    public void OnClickCancelUpgrade()
    {
        UpgradePanel.SetActive(false);
    }

    private void Show(int shipId, S2CTroopInfo troop)
    {
        ShipId = shipId;
        Troop = troop;
        NameLab.text = ExlField_Ship.GetShipName(shipId);
        Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_Ship.GetShipIcon(shipId), false, true, true);
        CountLab.text = GameCoinUtil.ToQianFenHaoString(troop == null ? 0 : troop.count);
    }
}
