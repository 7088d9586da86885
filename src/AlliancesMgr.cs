using System.Collections.Generic;
using net_pb;

/// <summary>
/// The player's alliance (Game.AlliancesMgr) and what the alliance screens have asked for.
/// </summary>
public class AlliancesMgr
{
    /// <summary>
    /// Null while the player is in no alliance.
    /// </summary>
    /// <summary>
    /// The player's alliance; id 0 (never null) outside an alliance, since the alliance screens
    /// read its lists straight away.
    /// </summary>
    public PBAlliance AllianceInfo = new PBAlliance();

    /// <summary>
    /// The alliances that a search or the recommendation list found.
    /// </summary>
    public List<PBAlliance> AllianceList = new List<PBAlliance>();

    /// <summary>
    /// The players who applied to the alliance, and those it invited.
    /// </summary>
    public List<PBPlayerInfo> ApplicantsInvites = new List<PBPlayerInfo>();

    /// <summary>
    /// The requests for resources at the alliance tower.
    /// </summary>
    public List<PBAllianceResHelperOpt> AllianceResOptInfoList = new List<PBAllianceResHelperOpt>();

    /// <summary>
    /// The alliance's statistics by Stats id (an amount, or seconds for time statistics).
    /// </summary>
    public Dictionary<int, long> AllianceSummaryStats = new Dictionary<int, long>();

    /// <summary>
    /// The alliance's place in each ranking by Stats id.
    /// </summary>
    public Dictionary<int, int> AllianceRanking = new Dictionary<int, int>();

    /// <summary>
    /// The alliance's wars: key the rallies, value the defences under way.
    /// </summary>
    public PBIntKeyValue AllianceWarCount = new PBIntKeyValue();

    /// <summary>
    /// True while the alliance's main screen exists.
    /// </summary>
    public bool AllianceOpenState;

    /// <summary>
    /// True while the event list of the alliance's main screen is open.
    /// </summary>
    public bool IsOpenEventPanel;

    /// <summary>
    /// Alliance events that came while the event list was closed.
    /// </summary>
    public int EventMsgNoReadCount;

    /// <summary>
    /// Comments that came on the alliance's board since the player last opened it.
    /// </summary>
    public int NewCommentCount;

    /// <summary>
    /// The invitations that the player sent and that are not answered yet.
    /// </summary>
    public int MySentInviteCount;

    /// <summary>
    /// The alliance screen that is open on top (the comment board or none).
    /// </summary>
    public EAllianceOpenPanelType CurrAllianceOpenPanel = EAllianceOpenPanelType.ENone;

    /// <summary>
    /// Comments on one page of the board.
    /// </summary>
    public int CommentOnceCount = 10;

    /// <summary>
    /// How many members can help one request for resources.
    /// </summary>
    public int MaxResHelpCount = 5;

    /// <summary>
    /// True while the player is in an alliance.
    /// </summary>
    public bool AllianceState
    {
        get { return AllianceInfo.id != 0; }
    }

    /// <summary>
    /// True when the player is in an alliance and the role is one of its members (the player
    /// counts as a member of the own alliance).
    /// </summary>
    public bool isInMyAlliance(long roleId)
    {
        if (!AllianceState)
        {
            return false;
        }
        foreach (PBAllianceMember member in AllianceInfo.members)
        {
            if (member.role_id == roleId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The player's rank in the alliance (a PBAllianceRank); 0 outside an alliance.
    /// </summary>
    public int SelfRank
    {
        get
        {
            if (!AllianceState || Singleton<Game>.Instance.ClientRoleInfo == null)
            {
                return 0;
            }
            foreach (PBAllianceMember member in AllianceInfo.members)
            {
                if (member.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    return member.rank;
                }
            }
            return 0;
        }
    }
}
