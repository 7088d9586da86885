using System.Collections.Generic;
using System.Reflection;
using net_pb;
using UnityEngine;

/// <summary>
/// The player's carriers (Game.CVMgr): the carriers, their pieces, skills and planes. A carrier is
/// known by its produceId, its kind by its CVData id (infoId).
/// </summary>
public class CVMgr
{
    public List<S2CAirCraftCarrier> CVInfoList = new List<S2CAirCraftCarrier>();

    /// <summary>
    /// Carrier pieces owned: key the piece item id, value the count.
    /// </summary>
    public Dictionary<int, int> CVPieceList = new Dictionary<int, int>();

    /// <summary>
    /// Each carrier's skills by produceId: key the skill, value its level.
    /// </summary>
    public Dictionary<int, List<PBIntKeyValue>> CVSkillDic = new Dictionary<int, List<PBIntKeyValue>>();

    /// <summary>
    /// What each carrier's skills add, by produceId: key the boost id, value the amount.
    /// </summary>
    public Dictionary<int, List<PBIntKeyValue>> CVSkillAddDic = new Dictionary<int, List<PBIntKeyValue>>();

    /// <summary>
    /// Claims made of each carrier: key the CVData id, value the count.
    /// </summary>
    public List<PBIntKeyValue> CVReceiveList = new List<PBIntKeyValue>();

    public GoldCvStrctInfo GoldCvStrctInfoC = new GoldCvStrctInfo();

    /// <summary>
    /// True when the last change of the carriers took one away (sold or lost).
    /// </summary>
    public bool IsDeleteCV;

    public S2CAirCraftCarrier GetCV(int produceId)
    {
        foreach (S2CAirCraftCarrier cv in CVInfoList)
        {
            if (cv.produceId == produceId)
            {
                return cv;
            }
        }
        return null;
    }

    /// <summary>
    /// How many times the carrier of the CVData id was claimed.
    /// </summary>
    public int GetCVReceiveCount(int infoId)
    {
        int count = 0;
        foreach (PBIntKeyValue receive in CVReceiveList)
        {
            if (receive.key == infoId)
            {
                count += receive.value;
            }
        }
        return count;
    }

    /// <summary>
    /// What the carrier's skills add to the boost; 0 when they add nothing.
    /// </summary>
    public int GetCVSkillAdd(int produceId, int boostId)
    {
        List<PBIntKeyValue> adds;
        if (!CVSkillAddDic.TryGetValue(produceId, out adds))
        {
            return 0;
        }
        int value = 0;
        foreach (PBIntKeyValue add in adds)
        {
            if (add.key == boostId)
            {
                value += add.value;
            }
        }
        return value;
    }

    /// <summary>
    /// The carrier (produceId) that the plane is on; 0 when it is on none.
    /// </summary>
    public int GetCommondByAirId(int planeProduceId)
    {
        foreach (S2CAirCraftCarrier cv in CVInfoList)
        {
            foreach (PBIntPlaneInfo slot in cv.battlePlane)
            {
                if (slot.info != null && slot.info.produce_id == planeProduceId)
                {
                    return cv.produceId;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Seconds of repair the carrier has left; 0 when it needs none.
    /// </summary>
    public float GetCureTimeById(int produceId)
    {
        S2CAirCraftCarrier cv = GetCV(produceId);
        return cv == null || cv.needTime < 0 ? 0f : cv.needTime;
    }

    /// <summary>
    /// True when the formation's carrier has a plane on its deck.
    /// </summary>
    public bool HavePlaneOnAC(int formationId)
    {
        S2CWarShipFormation formation = Game.DockMgr.GetFormation(formationId);
        S2CAirCraftCarrier cv = formation == null ? null : GetCV(formation.airCraft);
        if (cv == null)
        {
            return false;
        }
        foreach (PBIntPlaneInfo slot in cv.battlePlane)
        {
            if (slot.info != null && slot.info.plane_id > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A carrier's state as the list shows it, from the translation "CVState_" + state.
    /// </summary>
    public string GetStateLabelText(int state)
    {
        return ExlDataMgr.GetTranslation("CVState_" + state);
    }

    /// <summary>
    /// A damaged carrier's (state 3) state shows red, any other green.
    /// </summary>
    public Color GetStateLabelColor(int state)
    {
        return state == 3 ? Color.red : Color.green;
    }

    /// <summary>
    /// Takes a carrier that the server changed (copied into the one held of its produceId, which
    /// the windows keep, or added); a carrier whose level rose opens the level-up box with a copy
    /// of the carrier before and the carrier after.
    /// </summary>
    public void UpdateCV(S2CAirCraftCarrier info)
    {
        IsDeleteCV = false;
        S2CAirCraftCarrier held = GetCV(info.produceId);
        if (held != null)
        {
            S2CAirCraftCarrier old = new S2CAirCraftCarrier();
            foreach (FieldInfo field in typeof(S2CAirCraftCarrier).GetFields())
            {
                field.SetValue(old, field.GetValue(held));
                field.SetValue(held, field.GetValue(info));
            }
            if (held.level > old.level)
            {
                HeroLevelUpBox.OpenHeroLevelBox(old, held);
            }
        }
        else
        {
            CVInfoList.Add(info);
        }
    }
}
