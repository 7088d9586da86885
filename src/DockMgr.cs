using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The dock (Game.DockMgr): the player's formations, the ships around them, and how qualities and
/// formation states are shown. Formation states: 3 damaged, 4 being sent, 5 all out.
/// </summary>
public class DockMgr
{
    /// <summary>
    /// The formation that defends the city.
    /// </summary>
    public int AlertFormationID;

    public List<S2CWarShipFormation> WarShipFormation = new List<S2CWarShipFormation>();

    /// <summary>
    /// Ships prepared beside the formations, by Troop id.
    /// </summary>
    public List<S2CTroopInfo> PrepareTroops = new List<S2CTroopInfo>();

    /// <summary>
    /// Ships of other players that reinforce the player's city, by Troop id.
    /// </summary>
    public List<S2CTroopInfo> ReinforcesArmy = new List<S2CTroopInfo>();

    /// <summary>
    /// Ships that the player's formations sent to support others: key the formation, value the ships.
    /// </summary>
    public List<PBIntKeyValue> SupportArmy = new List<PBIntKeyValue>();

    /// <summary>
    /// True when the alert layout sends every formation out when the city is attacked.
    /// </summary>
    public bool GoAllOut;

    /// <summary>
    /// True while a march towards the player intends to attack (the watch tower sees it).
    /// </summary>
    public bool SomeoneAttackMe
    {
        get
        {
            if (Game.MyMarchListMgr == null)
            {
                return false;
            }
            foreach (S2CWatchInfo watch in Game.MyMarchListMgr.WatchTowerInfoList)
            {
                if (watch.type == 1 && watch.hint != null && watch.hint.target != null && watch.hint.target.intent == 1)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool GetGoAllOut()
    {
        return GoAllOut;
    }

    /// <summary>
    /// Whether the alert formation defends the city by itself when it is attacked.
    /// </summary>
    public bool AutoDefence;

    public bool GetAutoDrfence()
    {
        return AutoDefence;
    }

    /// <summary>
    /// The formation with the id, or null.
    /// </summary>
    public S2CWarShipFormation GetFormation(int formationId)
    {
        foreach (S2CWarShipFormation formation in WarShipFormation)
        {
            if (formation.formationId == formationId)
            {
                return formation;
            }
        }
        return null;
    }

    /// <summary>
    /// True while the formation (0: the alert formation) is in the city: neither being sent nor out.
    /// </summary>
    public bool IfAlertFormationAtHome(int formationId)
    {
        S2CWarShipFormation formation = GetFormation(formationId == 0 ? AlertFormationID : formationId);
        return formation != null && formation.state != 4 && formation.state != 5;
    }

    /// <summary>
    /// Prepared ships of the Troop id (0: of every id).
    /// </summary>
    public int GetAllPrepare(int shipId)
    {
        return CountTroops(PrepareTroops, shipId);
    }

    /// <summary>
    /// Ships of other players in the city of the Troop id (0: of every id).
    /// </summary>
    public int GetAllReinforcesArmy(int shipId)
    {
        return CountTroops(ReinforcesArmy, shipId);
    }

    /// <summary>
    /// Ships of the Troop id in all the player's formations.
    /// </summary>
    public int GetAllWarShipFormationByID(int shipId)
    {
        int count = 0;
        foreach (S2CWarShipFormation formation in WarShipFormation)
        {
            foreach (S2CGridWarShip ship in formation.ship)
            {
                if (ship.warShipId == shipId)
                {
                    count += ship.num;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Ships that the formation sent to support others.
    /// </summary>
    public int AllSupportArmy(int formationId)
    {
        int count = 0;
        foreach (PBIntKeyValue support in SupportArmy)
        {
            if (support.key == formationId)
            {
                count += support.value;
            }
        }
        return count;
    }

    /// <summary>
    /// The ships that a rally led by the carrier can take: its command (with boost 119) raised by
    /// the percent boost 54 (hundredths of a percent), times 6.
    /// </summary>
    public int GetRallyCapacity(S2CAirCraftCarrier carrier)
    {
        if (carrier == null)
        {
            return 0;
        }
        int command = (int)ExlField_CVData.GetCommandRealValue(carrier.infoId, carrier.level) + (int)ExlField_CVData.GetAddBuffer(carrier.infoId, 119)
            + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(119);
        int percent = 10000 + (int)ExlField_CVData.GetAddBuffer(carrier.infoId, 54) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(54);
        return command * percent / 10000 * 6;
    }

    /// <summary>
    /// What the reinforcements add to the alert formation's capacity: the ships they brought.
    /// </summary>
    public int GetReinforceALlNum(S2CAirCraftCarrier carrier)
    {
        return GetAllReinforcesArmy(0);
    }

    private static int CountTroops(List<S2CTroopInfo> troops, int shipId)
    {
        int count = 0;
        foreach (S2CTroopInfo troop in troops)
        {
            if (shipId == 0 || troop.id == shipId)
            {
                count += troop.count;
            }
        }
        return count;
    }

    /// <summary>
    /// The name colour of a quality: 2 green, 3 blue, 4 purple, 5 orange; any other is white.
    /// </summary>
    public Color GetQualityColor(int quality)
    {
        switch (quality)
        {
            case 2:
                return new Color(34 / 255f, 140 / 255f, 0f);
            case 3:
                return new Color(44 / 255f, 128 / 255f, 204 / 255f);
            case 4:
                return new Color(1f, 0f, 237 / 255f);
            case 5:
                return new Color(1f, 126 / 255f, 9 / 255f);
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// The quality mark sprite: 2 C, 3 B, 4 A, 5 S; any other has no mark (an empty name).
    /// </summary>
    public string GetqualityIcon(int quality)
    {
        switch (quality)
        {
            case 2:
                return "TY-pinzhi_C";
            case 3:
                return "TY-pinzhi_B";
            case 4:
                return "TY-pinzhi_A";
            case 5:
                return "TY-pinzhi_S";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Writes the state of a formation on the label, from the translation "FormationState_" +
    /// state; formation 0 stands for a carrier, whose state the carriers' list words; 3 is damaged.
    /// </summary>
    public void GetState(int state, int formationId, UILabel label)
    {
        label.text = formationId == 0 ? Game.CVMgr.GetStateLabelText(state) : ExlDataMgr.GetTranslation("FormationState_" + state);
    }
}
