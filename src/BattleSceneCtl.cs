using System.Collections;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// Runs the battle scene: plays Game.S2CFightResult round by round at the playback speed (the two
/// sides' carriers, their life bars and the player's fleet slots), then shows the result.
/// </summary>
public class BattleSceneCtl : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key of the chosen playback speed.
    /// </summary>
    public const string PlaySpeedName = "BattlePlaySpeed";

    public static BattleSceneCtl Instance;

    /// <summary>
    /// The player's fleet slots, by member position.
    /// </summary>
    public PlayerCtl[] _LeftBottomPlayer;

    /// <summary>
    /// Which side the player is on in this battle: 1 the attacker (top left against bottom
    /// right), 2 the defender (bottom left against top right), 3 a member of a rally.
    /// </summary>
    public int MyselfType = 1;

    /// <summary>
    /// Seconds a round takes at speed 1.
    /// </summary>
    const float RoundTime = 1f;

    private float playSpeed = 1f;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        StartCoroutine(Play());
    }

    IEnumerator Play()
    {
        // One frame first, so the battle screen's Start has set the saved playback speed.
        yield return null;
        S2CFightResult fight = Game.S2CFightResult;
        MyselfType = fight.attaker.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id ? 1 : 2;
        BattleUICtl ui = BattleUICtl.Instance;
        // Member 0 of each side is its carrier (a CVData id).
        ui.SetAttackCVBaseInfo((int)fight.attaker.member[0].troopId, fight.attaker.level);
        ui.SetDefenseCVBaseInfo((int)fight.defender.member[0].troopId, fight.defender.level);
        ui.SetAttackerMark(MyselfType == 1);
        ui.SetAttackShipLife(1);
        ui.SetDefenseShipLife(1);
        SetSlots(MyselfType == 1 ? fight.attaker.member : fight.defender.member);
        for (int i = 0; i < fight.script.Count; i++)
        {
            yield return new WaitForSeconds(RoundTime / PlaySpeed);
            ui.SetFightAttackNum(i + 1);
            ui.SetAttackShipLife(Life(fight.script[i].attacker, fight.attaker.hp));
            ui.SetDefenseShipLife(Life(fight.script[i].defender, fight.defender.hp));
            SetSlots(MyselfType == 1 ? fight.script[i].attacker : fight.script[i].defender);
        }
        yield return new WaitForSeconds(RoundTime / PlaySpeed);
        BattleResultUICtl.Instance.FightResult();
    }

    /// <summary>
    /// The player's slots take the ships of his side's grids (by member position).
    /// </summary>
    private void SetSlots(List<S2CFightMember> members)
    {
        foreach (S2CFightMember m in members)
        {
            _LeftBottomPlayer[m.pos].CurrNum = m.num;
        }
    }

    /// <summary>
    /// A side's ships left as a share of its ships at the start (0 for a side that had none).
    /// </summary>
    private float Life(List<S2CFightMember> members, int hp)
    {
        int left = 0;
        foreach (S2CFightMember m in members)
        {
            left += m.num;
        }
        return hp == 0 ? 0f : (float)left / hp;
    }

    /// <summary>
    /// Playback speed (1 or 2); the choice is kept for the next battle.
    /// </summary>
    public float PlaySpeed
    {
        get { return playSpeed; }
        set
        {
            playSpeed = value;
            PlayerPrefs.SetFloat(PlaySpeedName, value);
        }
    }

    public int JudgeMyselfIsType()
    {
        return MyselfType;
    }
}
