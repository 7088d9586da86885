using System.Collections.Generic;

/// <summary>
/// The freshman guide's progress (Game.FreshmanGuideMgr). A guide (Guide table) starts when what
/// starts it (its TouchType) happens and it has not been done; its steps are GuideDetail rows. The
/// server keeps the progress (C2SAddNewGuide).
/// </summary>
public class FreshmanGuideMgr
{
    /// <summary>
    /// The step that each guide reached, by guide id: -1 done.
    /// </summary>
    public Dictionary<int, int> GuideProgress = new Dictionary<int, int>();

    /// <summary>
    /// Set once the game scene was entered, so the guides that start on entering may start.
    /// </summary>
    public bool EnteredGameScene;

    /// <summary>
    /// What starts the guide that follows a finished one: the chained (Fix) guides.
    /// </summary>
    public GuideTouchTypeEnum Nexttype = GuideTouchTypeEnum.Fix;

    /// <summary>
    /// Level-ups that came while a guide ran; they show once it ended.
    /// </summary>
    public int HeldLevelUps;

    /// <summary>
    /// The base's level-up whose reward window a running guide held back: the building id and
    /// the level reached (0 and 0: none held).
    /// </summary>
    public int HeldStrongHoldBuildId;
    public int HeldStrongHoldLevel;

    /// <summary>
    /// The base reached a level: while a guide runs its reward window waits (the building and
    /// level are kept); 0, 0 once the window opened, so nothing is held any more.
    /// </summary>
    public void StrongHoldLevelUp(int buildId, int buildLevel)
    {
        HeldStrongHoldBuildId = buildId;
        HeldStrongHoldLevel = buildLevel;
    }

    /// <summary>
    /// Records that a guide reached a step and tells the server; without a step the guide is done
    /// (-1), as the guide's screens call it when a guide ends.
    /// </summary>
    public void AddGuide(int guideId, int step = -1)
    {
        GuideProgress[guideId] = step;
        GameSendMsg.C2SAddNewGuide(guideId, step);
    }

    /// <summary>
    /// A guide ended: it counts as done.
    /// </summary>
    public void EndGuide(int guideId)
    {
        AddGuide(guideId, -1);
    }

    /// <summary>
    /// True when the guide has started (or is done).
    /// </summary>
    public bool ifHappendByID(int guideId)
    {
        return GuideProgress.ContainsKey(guideId);
    }

    /// <summary>
    /// Something that starts guides happened: the first guide of the table with that TouchType
    /// that has not been done starts, unless a guide runs already.
    /// </summary>
    public void judge(GuideTouchTypeEnum touchType)
    {
        if (UIGuideMgr.Instance == null || UIGuideMgr.gettype())
        {
            return;
        }
        ExlData table = ExlDataMgr.Guide;
        for (int i = 0; table != null && i < table.GetRowCount(); i++)
        {
            ExlRow row = table.GetRowByIndex(i);
            if (row == null || (int)row.GetRowField(ExlField_Guide.TouchType) != (int)touchType)
            {
                continue;
            }
            int guideId = (int)row.GetRowField(0);
            int step;
            if (GuideProgress.TryGetValue(guideId, out step) && step == -1)
            {
                continue;
            }
            UIGuideMgr.Instance.GuideId = guideId;
            UIGuideMgr.Instance.judgeType(guideId);
            return;
        }
    }

    /// <summary>
    /// The battle tip showed a fight that the guide explains.
    /// </summary>
    public void JodgeBattle(GuideTouchTypeEnum touchType)
    {
        judge(touchType);
    }

    /// <summary>
    /// A guide ended: the level-ups held back while it ran show now (raises HeroLevelUpdate once).
    /// </summary>
    public void pushOutLevelup()
    {
        if (HeldLevelUps == 0 || UIGuideMgr.gettype())
        {
            return;
        }
        HeldLevelUps = 0;
        if (Singleton<Game>.Instance.HeroLevelUpdate != null)
        {
            Singleton<Game>.Instance.HeroLevelUpdate();
        }
    }

    /// <summary>
    /// Takes the progress that the server kept: key the guide, value the step reached (-1 done).
    /// </summary>
    public void Init(List<net_pb.PBIntKeyValue> progress)
    {
        GuideProgress.Clear();
        foreach (net_pb.PBIntKeyValue guide in progress)
        {
            GuideProgress[guide.key] = guide.value;
        }
    }
}
