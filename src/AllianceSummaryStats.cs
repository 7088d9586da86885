/*
 * Shows an alliance's statistics as a scrolling list. InitAllianceStatInfo stores the flag, sets
 * the title only for flag 0, opens a loading indicator and requests the stats. The reply raises
 * Game.AllianceStatInfo, which is handled only while this component is enabled.
 * InitAllianceSummaryStats closes the indicator and adds one row for each RoleStats entry marked
 * Show_Alliance, then one for each Stats entry marked Alliance_Rank. Values come from the
 * AllianceSummaryStats and AllianceRanking dictionaries in Game.AlliancesMgr, and rows alternate
 * their background by index.
 */
using UnityEngine;

/// <summary>
/// 联盟统计
/// </summary>
public class AllianceSummaryStats : MonoBehaviour 
{
    public GameObject UIGrideObj;
    /// <summary>
    /// Flag 0 selects the titled view and the Alliance row prefab; any other value selects the
    /// Other prefab.
    /// </summary>
    private int curAllianceFlag = 0;
    void Awake()
    {

    }

    void OnEnable()
    {
        Singleton<Game>.Instance.AllianceStatInfo += InitAllianceSummaryStats;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceStatInfo -= InitAllianceSummaryStats;
    }

    void Start()
    {

    }
   

    /// <summary>
    /// The component should be enabled when this is called, because the reply handler is subscribed
    /// only in OnEnable.
    /// </summary>
    public void InitAllianceStatInfo(long allianceId,int countryId,int allianceFlag =0)
    {
        curAllianceFlag = allianceFlag;

        if (curAllianceFlag == 0)
        {
            transform.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(124));
        }
     
        LittleLoading.Open();
        GameSendMsg.AllianceStatInfo(allianceId, countryId);
    }
    private void InitAllianceSummaryStats()
    {
        LittleLoading.Close();
        GameObject perfab = null;

        if (curAllianceFlag == 0)
        {
            perfab = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListAlliance", false, true, true) as GameObject;
        }
        else
        {
            perfab = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListOther", false, true, true) as GameObject;
        }
        
        // Stat rows are numbered from 1 and ranking rows from 101, so with {0:d3} they are named
        // AllianceStats001 onward and AllianceStats101 onward.
        int index = 1;
        //读取联盟统计的数据
        for (int i = 0; i <= ExlDataMgr.RoleStats.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.RoleStats.GetRowByIndex(i);
            // Null rows from the inclusive loop bound are skipped before the Show_Alliance check.
            if (line != null && (int)line.GetRowField(ExlField_RoleStats.Show_Alliance) == 1)
            {
                GameObject child = NGUITools.AddChild(UIGrideObj, perfab);
                child.name = "AllianceStats" + string.Format("{0:d3}", index);
                UIDragScrollView scrollView = child.GetComponent<UIDragScrollView>();
                // Each row's drag is bound to the UIScrollView on the grid's parent, so dragging a
                // row scrolls the whole list.
                scrollView.scrollView = UIGrideObj.transform.parent.gameObject.GetComponent<UIScrollView>();
                RoleAttrbuteList list = child.GetComponent<RoleAttrbuteList>();
                AllianceStatValue(list, line, index);                             //初始化对象属性
                index++;
            }
        }
        //读取联盟排名统计的数据
        int rankingIndex = 101;
        for (int i = 0; i < ExlDataMgr.Stats.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Stats.GetRowByIndex(i);
            if (int.Parse(line.GetRowField(ExlField_Stats.Alliance_Rank).ToString()) == 1)
            {
                GameObject child = NGUITools.AddChild(UIGrideObj, perfab);
                child.name = "AllianceStats" + string.Format("{0:d3}", rankingIndex);
                UIDragScrollView scrollView = child.GetComponent<UIDragScrollView>();
                scrollView.scrollView = UIGrideObj.transform.parent.gameObject.GetComponent<UIScrollView>();
                RoleAttrbuteList list = child.GetComponent<RoleAttrbuteList>();
                // The ranking dictionary is keyed by StatsID. A present key shows its ranking
                // value; a missing key falls back to the row's own name and text 3405.
                if ((Game.AlliancesMgr.AllianceRanking).ContainsKey(int.Parse(line.GetRowField(ExlField_Stats.StatsID).ToString())))
                {
                    AllianceRankValue(list, int.Parse(line.GetRowField(ExlField_Stats.StatsID).ToString()),
                    Game.AlliancesMgr.AllianceRanking[int.Parse(line.GetRowField(ExlField_Stats.StatsID).ToString())],
                    rankingIndex, line,true);                             //初始化对象属性
                }
                else
                {
                    AllianceRankValue(list, 0,0, rankingIndex, line);
                }
                rankingIndex++;
            }
        }
        UIGrideObj.gameObject.GetComponent<UITable>().Reposition();
    }

    private void AllianceStatValue(RoleAttrbuteList list, ExlRow line,int Index)
    {
        // Even indexes use the TY-gonggongdi1 sprite and odd indexes use TY-xinxishensedi, which
        // alternates the row shading.
        if (Index % 2 == 0)
        {
            list.AttrbuteBg.spriteName = "TY-gonggongdi1";
        }
        else
        {
            list.AttrbuteBg.spriteName = "TY-xinxishensedi";
        }
        list.AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleStats.StatsName).ToString());
        int key = (int)line.GetRowField(ExlField_RoleStats.StatsID);
        // A missing key shows "0". The special keys below overwrite the formatted number, and they
        // index other keys directly, so those keys must be in the dictionary.
        if (Game.AlliancesMgr.AllianceSummaryStats.ContainsKey(key))
        {
            list.AttrbuteNum.text = Game.AlliancesMgr.AllianceSummaryStats[key].ToQianFenHaoString();
            if (key == 7)
            {
                // Key 7 is stat 1 divided by the sum of stats 1 and 2, rounded to two places. For
                // example, 3 and 1 give 0.75, and a zero sum shows "0".
                if ((Game.AlliancesMgr.AllianceSummaryStats[1] + (Game.AlliancesMgr.AllianceSummaryStats[2])) == 0)
                {
                    list.AttrbuteNum.text = "0";
                }
                else
                {
                    list.AttrbuteNum.text = System.Math.Round((float)((float)(1f * (Game.AlliancesMgr.AllianceSummaryStats[1])) / ((Game.AlliancesMgr.AllianceSummaryStats[1]) + (Game.AlliancesMgr.AllianceSummaryStats[2]))), 2).ToString();
                }
            }
            else if (key == 13)
            {
                // Key 13 is (stat 9 + stat 10) divided by (stat 11 + stat 12). For example, 4, 2,
                // 1 and 2 give 2. A zero divisor shows "1".
                if ((Game.AlliancesMgr.AllianceSummaryStats[11] + (Game.AlliancesMgr.AllianceSummaryStats[12])) == 0)
                {
                    list.AttrbuteNum.text = "1";
                }
                else
                {
                    list.AttrbuteNum.text = System.Math.Round((float)((float)(1f * (Game.AlliancesMgr.AllianceSummaryStats[9] + (Game.AlliancesMgr.AllianceSummaryStats[10]))) / ((Game.AlliancesMgr.AllianceSummaryStats[11]) + (Game.AlliancesMgr.AllianceSummaryStats[12]))), 2).ToString();
                }
            }
            else if (key == 35)
            {
                // Key 35 is stat 33 divided by the sum of stats 33 and 34, and shows "0" when that
                // sum is zero.
                if ((Game.AlliancesMgr.AllianceSummaryStats[33] + (Game.AlliancesMgr.AllianceSummaryStats[34])) == 0)
                {
                    list.AttrbuteNum.text = "0";
                }
                else
                {
                    list.AttrbuteNum.text = System.Math.Round((float)((float)(1f * (Game.AlliancesMgr.AllianceSummaryStats[33])) / ((Game.AlliancesMgr.AllianceSummaryStats[33]) + (Game.AlliancesMgr.AllianceSummaryStats[34]))), 2).ToString();
                }
            }
            else if (key == 31)
            {
                // Key 31 is shown as a formatted time instead of a number.
                list.AttrbuteNum.text = ((int)Game.AlliancesMgr.AllianceSummaryStats[key]).ToSmartTimeFormatString();
            }
        }
        else
        {
            list.AttrbuteNum.text = "0"; 
        }
    }
    private void AllianceRankValue(RoleAttrbuteList list, int key, int value, int index, ExlRow row, bool flag = false)
    {
        if (index % 2 == 0)
        {
            list.AttrbuteBg.spriteName = "TY-gonggongdi1";
        }
        else
        {
            list.AttrbuteBg.spriteName = "TY-xinxishensedi";
        }
        
        if (flag)
        {
            // The name falls back to the literal text "null" when the lookup gives an empty
            // string.
            list.AttrbuteName.text = !string.IsNullOrEmpty(ExlField_Stats.GetNameByStatsID(key).ToString()) ? ExlField_Stats.GetNameByStatsID(key).ToString() : "null" ;
            // The stored ranking is shown plus one, so a stored 0 appears as 1.
            list.AttrbuteNum.text = (value + 1).ToQianFenHaoString();
        }
        else
        {
            list.AttrbuteName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Stats.StatsName).ToString());
            list.AttrbuteNum.text = ExlDataMgr.GetText(3405);
        }
    }

    public void OnClickClose()
    {
        WorldUIMain.Instance.CloseWindows(null);
    }

}
