using UnityEngine;

/// <summary>
/// Runs the battle scene: the fleets on both sides and the playback speed.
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

    private float playSpeed = 1f;

    void Awake()
    {
        Instance = this;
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
