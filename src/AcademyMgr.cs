using System.Collections.Generic;
using net_pb;

/// <summary>
/// The player's research (Game.AcademyMgr).
/// </summary>
public class AcademyMgr
{
    /// <summary>
    /// The researched skills: key the skill id, value its level.
    /// </summary>
    public List<PBIntKeyValue> AcademySkillList = new List<PBIntKeyValue>();

    /// <summary>
    /// True when the city has a research institute, so a research can be started in it.
    /// </summary>
    public bool GetIfCanResearch()
    {
        return Game.CityMgr != null && Game.CityMgr.BuildLevel(BuildingType.ResearchInstitute) > 0;
    }
}
