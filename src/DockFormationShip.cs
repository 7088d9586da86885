using net_pb;
using UnityEngine;

/// <summary>
/// One ship slot of a fleet formation (GridID, its place in the formation): the ship type in it
/// and how many. A slot holds at most its share of the fleet's command, the whole command over
/// SlotCount slots.
/// </summary>
public class DockFormationShip : MonoBehaviour
{
    public const int SlotCount = 6;

    public int GridID;
    public UITexture Icon;
    public UILabel NumLab;
    public UILabel NameLab;

    /// <summary>
    /// The formation window that the slot belongs to.
    /// </summary>
    public DockFormationInfo FormationInfo;

    public int FormationID;
    public int ShipId;
    public int ShipNum;
    public int Capacity;

    /// <summary>
    /// True when the slot holds all the ships it can.
    /// </summary>
    public bool Full
    {
        get { return ShipId != 0 && ShipNum >= Capacity; }
    }

    public void InitFormationID(int formationId)
    {
        FormationID = formationId;
    }

    /// <summary>
    /// Shows the ships the server put in the slot; null empties it. command is the fleet's whole
    /// command.
    /// </summary>
    public void InitShip(S2CGridWarShip ship, int command)
    {
        if (ship == null)
        {
            InitNumAndIcon(0, 0, command);
        }
        else
        {
            InitNumAndIcon(ship.warShipId, ship.num, command);
        }
    }

    /// <summary>
    /// Shows the ShipId and ShipNum set from outside (a pirate fleet's slot: no capacity); with
    /// showNum the count shows, else only the ship.
    /// </summary>
    public void InitWarShipDetail(bool showNum)
    {
        bool filled = ShipId > 0;
        Icon.gameObject.SetActive(filled);
        NameLab.text = filled ? ExlField_Ship.GetShipName(ShipId) : string.Empty;
        NumLab.text = filled && showNum ? GameCoinUtil.ToQianFenHaoString(ShipNum) : string.Empty;
        if (filled)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_Ship.GetShipIcon(ShipId), false, true, true);
        }
    }

    public void InitNumAndIcon(int shipId, int num, int command)
    {
        ShipId = shipId;
        ShipNum = num;
        Capacity = command / SlotCount;
        Icon.gameObject.SetActive(shipId != 0);
        NameLab.text = shipId == 0 ? string.Empty : ExlField_Ship.GetShipName(shipId);
        NumLab.text = shipId == 0 ? string.Empty : GameCoinUtil.ToQianFenHaoString(num) + "/" + GameCoinUtil.ToQianFenHaoString(Capacity);
        if (shipId != 0)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_Ship.GetShipIcon(shipId), false, true, true);
        }
    }

    /// <summary>
    /// A touch on the slot opens the ship picker for it: any unlocked ship type, at most the
    /// slot's capacity, the slot's ships counted in.
    /// </summary>
    public void OnClick()
    {
        GameObject window = WorldUIMain.Instance.OpenWindows("Prefabs/Dock/DockChooseShip", false);
        if (window == null)
        {
            return;
        }
        window.GetComponent<DockChooseShip>().InitDockChooseShip(GridID, FormationInfo, Capacity, ShipId, ShipNum);
    }
}
