using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// One alliance war in the hall of war: a rally the alliance leads (type 1) or a defence of a
/// member's city (type 2): its leader, its target, the ships in it and the time left.
/// </summary>
public class WarItemList : MonoBehaviour
{
    public UILabel LeaderLab;
    public UILabel TargetLab;
    public UILabel ShipsLab;
    public UILabel TimeLab;
    public UISprite TypeSpr;

    public PBMarchInfo March;
    public int WarType;
    public S2CAllianceMarches AllMarches;

    private float shownAt;

    /// <summary>
    /// troops are the ships of every march of the same kind; the row counts those of its march.
    /// </summary>
    public void InitHallOfWarList(PBMarchInfo march, int warType, List<PBMarchTroops> troops, S2CAllianceMarches allMarches)
    {
        March = march;
        WarType = warType;
        AllMarches = allMarches;
        shownAt = Time.time;
        LeaderLab.text = march.heroName;
        TargetLab.text = march.target == null ? string.Empty : "X:" + march.target.x + " Y:" + march.target.y;
        TypeSpr.spriteName = warType == 1 ? "TY-jijie" : "TY-fangshou";
        int ships = 0;
        foreach (PBMarchTroops marchTroops in troops)
        {
            if (marchTroops.marchId == march.marchId)
            {
                foreach (PBIntKeyValue troop in marchTroops.troops)
                {
                    ships += troop.value;
                }
            }
        }
        ShipsLab.text = GameCoinUtil.ToQianFenHaoString(ships);
        ShowTime();
    }

    private void Update()
    {
        ShowTime();
    }

    private void ShowTime()
    {
        if (March == null)
        {
            return;
        }
        float left = Mathf.Max(0f, March.targetTime - March.curTime - (Time.time - shownAt));
        TimeLab.text = Mathf.CeilToInt(left).ToSmartTimeFormatString();
    }
}
