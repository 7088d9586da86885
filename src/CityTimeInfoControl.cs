/*
 * Builds and refreshes four groups of city queue rows (building, making, research, task), each row
 * a QueueTimeCity created from one prefab under the matching _Obj parent. Awake reads the
 * SlotsCount table and splits each group's SlotsNum on ';' into type ids. Each Info method creates
 * any missing row per id, marks rows busy from the server's queue list or resets them to idle, and
 * counts the visible ones. It then sends a chosen queue entry, the busy count and the visible
 * count to the group's cityTimeBtn on QueueTimeUI. Awake must run first, since every Info method
 * reads its group's array.
 */
using UnityEngine;
using net.sf.json;
using System.Collections.Generic;
using System;
using net_pb;

public class CityTimeInfoControl : MonoBehaviour
{
    public CityTimePan[] cityTimePan;
    private GameObject timePrefab;
    private GameObject freetimePrefab;
    public GameObject[] _Obj;
    public UISprite _Line4;//一个特殊的线条
    public UISprite[] _LightLine;


    private string[] BuildingArr;
    private string[] MakingArr;
    private string[] ResearchsArr;
    private string[] TaskArr;

    public bool IsGetFly = false;


    private Dictionary<int, QueueTimeCity> bulids;
    private Dictionary<int, QueueTimeCity> Makings;
    private Dictionary<int, QueueTimeCity> Researchs;
    private Dictionary<int, QueueTimeCity> Tasks;


    void Awake()
    {
        if (timePrefab == null)
        {
            timePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeCity");
        }
        // Group ids 1 to 4 fill the build, making, research and task arrays. If a group appears in
        // more than one row, the last row wins. Every group must be present, because the Info
        // methods read the array's Length.
        for (int i = 0; i < ExlDataMgr.SlotsCount.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.SlotsCount.GetRowByIndex(i);

            if ((int)row.GetRowField(ExlField_SlotsCount.GroupID) == 1)
            {
                string sNum = row.GetRowField(ExlField_SlotsCount.SlotsNum).ToString();
                BuildingArr = sNum.Split(';');
            }

            if ((int)row.GetRowField(ExlField_SlotsCount.GroupID) == 2)
            {
                string sNum = row.GetRowField(ExlField_SlotsCount.SlotsNum).ToString();
                MakingArr = sNum.Split(';');
            }

            if ((int)row.GetRowField(ExlField_SlotsCount.GroupID) == 3)
            {
                string sNum = row.GetRowField(ExlField_SlotsCount.SlotsNum).ToString();
                ResearchsArr = sNum.Split(';');
            }

            if ((int)row.GetRowField(ExlField_SlotsCount.GroupID) == 4)
            {
                string sNum = row.GetRowField(ExlField_SlotsCount.SlotsNum).ToString();
                TaskArr = sNum.Split(';');
            }
        }
    }


    //建造组
    public void BuildInfos(List<PBQueueTimeInfo> BuildInfo)
    {
        //建筑建造组
        if (bulids == null)
        {
            bulids = new Dictionary<int, QueueTimeCity>();
        }
        // Rows are keyed by slot index 0..n-1, so the later bulids[i] lookup covers every key.
        // Rows already created are kept across calls, so each row is built only once.
        for (int i = 0; i < BuildingArr.Length; i++)
        {
            if (!bulids.ContainsKey(i))
            {
                QueueTimeCity city = NGUITools.AddChild(_Obj[0], timePrefab).GetComponent<QueueTimeCity>();
                city.gameObject.name = "A000" + i;
                city.TypeInfo = int.Parse(BuildingArr[i]);
                // For building rows the type goes in the second argument. The other groups pass it
                // first with 0 second.
                city.SetNormalStrct(1, int.Parse(BuildingArr[i]));
                bulids.Add(i, city);
            }
        }

        // AllCount counts rows matched to an entry, not entries. Several infos with the same
        // building type still add one, because of the break.
        int AllCount = 0;
        if (BuildInfo != null && BuildInfo.Count > 0)
        {
            foreach (KeyValuePair<int, QueueTimeCity> Building in bulids)
            {
                // Non-matching entries reset the row until a match is found. The match then
                // overwrites that reset, and breaks so later entries cannot undo it. A row with no
                // match ends in the idle state.
                foreach (PBQueueTimeInfo info in BuildInfo)
                {
                    // The building type is compared against the fourth argument value, not
                    // info.type. For example, SlotsNum "101;102" makes rows with TypeInfo 101 and
                    // 102. An info whose values[3] is "102" fills row 1, giving AllCount 1.
                    if (Building.Value.TypeInfo == int.Parse(info.args.values[3]))
                    {
                        Building.Value.gameObject.SetActive(true);
                        Building.Value.SetInfoStrct(info, 0);
                        AllCount++;
                        break;
                    }
                    else
                    {
                        Building.Value.SetNormalStrct(1, Building.Value.TypeInfo);
                    }
                }
            }
        }
        else
        {
            foreach (KeyValuePair<int, QueueTimeCity> Building in bulids)
            {
                Building.Value.SetNormalStrct(1, Building.Value.TypeInfo);
            }
        }

        int activeCount = 0;
        for (int i = 0; i < bulids.Count; i++)
        {
            if (bulids[i].gameObject.activeSelf)
            {
                activeCount++;
            }
        }

        if (AllCount > 0)
        {
            // AllCount > 0 implies BuildInfo is non-null and non-empty, which NumSortTime needs.
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0].SetTime(NumSortTime(BuildInfo));
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0].IsShow = true;
        }
        else
        {
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0].IsShow = false;
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0]._LineSpr.value = 0;
        }

        _Obj[0].GetComponent<UITable>().RepositionLate();
        QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[0].SetTextNum(AllCount, activeCount);

    }
    //制造（资源采集组）
    public void RepairOrMakingsInfo(List<PBQueueTimeInfo> TempInfo)
    {
        if (Makings == null)
        {
            Makings = new Dictionary<int, QueueTimeCity>();
        }

        for (int i = 0; i < MakingArr.Length; i++)
        {
            if (!Makings.ContainsKey(i))
            {
                QueueTimeCity city = NGUITools.AddChild(_Obj[1], timePrefab).GetComponent<QueueTimeCity>();
                city.gameObject.name = "A000" + i;
                city.TypeInfo = int.Parse(MakingArr[i]);
                city.SetNormalStrct(int.Parse(MakingArr[i]), 0);
                Makings.Add(i, city);
            }
        }
        int activeCount = 0;
        for (int i = 0; i < Makings.Count; i++)
        {
            // Type 10 rows are shown only while there are wounded, a healing queue, or a march of
            // type 9. Otherwise they are hidden and drop out of activeCount.
            if (Makings[i].TypeInfo == 10)
            {
                if (Game.HospitalMgr.WoundNum > 0 || Game.QueTimeMgr.CheckHealingQueue() || Game.MyMarchListMgr.GetBattleMarchByMarchType(9) != null)
                {
                    Makings[i].gameObject.SetActive(true);
                    Makings[i].SetNormalStrct(int.Parse(MakingArr[i]), 0);
                }
                else
                {
                    Makings[i].gameObject.SetActive(false);
                }

            }
            if (Makings[i].gameObject.activeSelf)
            {
                activeCount++;
            }
        }

        int Count = 0;
        // Every visible row is reset to idle before matching, so rows whose queue ended do not
        // keep old data.
        foreach (KeyValuePair<int, QueueTimeCity> Marking in Makings)
        {
            if (Marking.Value.gameObject.activeSelf)
            {
                Marking.Value.SetNormalStrct(Marking.Value.TypeInfo, 0);
            }
        }

        if (TempInfo != null && TempInfo.Count > 0)
        {
            // IsGetFly is cleared only when a non-empty list arrives. With an empty or null list
            // it keeps its previous value.
            IsGetFly = false;
            // There is no break here. A row matching several entries of its type is filled by each
            // in turn (the last one wins), and Count rises once per match.
            foreach (KeyValuePair<int, QueueTimeCity> Marking in Makings)
            {

                foreach (PBQueueTimeInfo info in TempInfo)
                {
                    if (Marking.Value.TypeInfo == info.type)
                    {
                        Marking.Value.gameObject.SetActive(true);
                        Marking.Value.SetInfoStrct(info, 0);
                        Count++;

                        //获得飞机了
                        if (Marking.Value.TypeInfo == 9)
                        {

                            IsGetFly = true;
                            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._UpPic.spriteName = "DL-jindu_lv";
                        }
                    }
                }
            }
        }

        if (Count > 0)
        {
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].SetTime(NumSortTime(TempInfo));
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].IsShow = true;
        }
        else
        {
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._LineSpr.value = 0;
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].IsShow = false;
        }

        // A non-zero plane opt overrides the button state set just above: SetFlyGet hides it,
        // fills the bar and switches the sprite.
        if (Game.Instance.ClientRoleInfo.planeInfo.opt != 0)
        {
            SetFlyGet();
        }

        if (activeCount > 4)
        {
        }
        else
        {
            // With four or fewer visible making rows, the extra line on the second panel is
            // hidden.
            cityTimePan[1]._Line4.gameObject.SetActive(false);
        }
        _Obj[1].GetComponent<UITable>().RepositionLate();
        QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].SetTextNum(Count, activeCount);
    }
    //科研开发组
    public void ResearchsInfo(PBQueueTimeInfo info)
    {
        int NumCount = 0;
        if (Researchs == null)
        {
            Researchs = new Dictionary<int, QueueTimeCity>();
        }
        for (int i = 0; i < ResearchsArr.Length; i++)
        {
            if (!Researchs.ContainsKey(i))
            {
                QueueTimeCity city = NGUITools.AddChild(_Obj[2], timePrefab).GetComponent<QueueTimeCity>();
                city.gameObject.name = "A000" + i;
                city.TypeInfo = int.Parse(ResearchsArr[i]);
                city.SetNormalStrct(int.Parse(ResearchsArr[i]), 0);
                Researchs.Add(i, city);
            }
        }

        // activeCount is taken before the info is applied, so the row's visibility at entry
        // decides the count.
        int activeCount = 0;
        for (int i = 0; i < Researchs.Count; i++)
        {
            if (Researchs[i].gameObject.activeSelf)
            {
                activeCount++;
            }
        }

        if (info != null)
        {
            // Only the first research row (key 0) ever shows queue data. Any further rows stay as
            // created.
            Researchs[0].SetInfoStrct(info, 0);
            NumCount++;
        }
        else
        {
            Researchs[0].SetNormalStrct(Researchs[0].TypeInfo, 0);
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].IsShow = false;
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2]._LineSpr.value = 0;
        }

        // The button is shown only when the busy count equals the visible count. For example, one
        // visible row and a non-null info gives 1 == 1.
        if (NumCount == activeCount)
        {
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].SetTime(info);
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].IsShow = true;
        }
        else
        {
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].IsShow = false;
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2]._LineSpr.value = 0;
        }
        _Obj[2].GetComponent<UITable>().RepositionLate();
        QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[2].SetTextNum(NumCount, activeCount);

    }

    //城市任务组
    public void TaskInfo(List<PBQueueTimeInfo> TempInfo = null)
    {
        int Count = 0;
        if (Tasks == null)
        {
            Tasks = new Dictionary<int, QueueTimeCity>();
        }
        // Task rows are keyed by their type id rather than by index. A duplicated id in TaskArr
        // therefore yields a single row, and lookups use the type directly.
        for (int i = 0; i < TaskArr.Length; i++)
        {
            if (!Tasks.ContainsKey(int.Parse(TaskArr[i])))
            {
                QueueTimeCity city = NGUITools.AddChild(_Obj[3], timePrefab).GetComponent<QueueTimeCity>();
                city.gameObject.name = "A000" + int.Parse(TaskArr[i]);
                city.TypeInfo = int.Parse(TaskArr[i]);
                city.SetNormalStrct(int.Parse(TaskArr[i]), 0);
                Tasks.Add(int.Parse(TaskArr[i]), city);
            }
        }

        foreach (KeyValuePair<int, QueueTimeCity> Task in Tasks)
        {
            if (Task.Value.TypeInfo == 5)
            {
                // Type 5 is visible while vip_expire_time, in seconds, is later than the server
                // time converted from milliseconds to seconds.
                if (Game.Instance.ClientRoleInfo.vip_expire_time > (int)(Game.GetServerTimeMs() / 1000))
                {
                    Task.Value.gameObject.SetActive(true);
                }
                else
                {
                    Task.Value.gameObject.SetActive(false);
                }
            }
            if (Task.Value.TypeInfo == 4)
            {
                // Type 4 is visible only while AllianceState is true.
                if (Game.AlliancesMgr.AllianceState)
                {
                    Task.Value.gameObject.SetActive(true);
                }
                else
                {
                    Task.Value.gameObject.SetActive(false);
                }
            }
            if (Task.Value.TypeInfo == 3)
            {
                Task.Value.SetNormalStrct(Task.Value.TypeInfo, 0);
            }
        }
        if (TempInfo != null && TempInfo.Count > 0)
        {
            foreach (KeyValuePair<int, QueueTimeCity> Task in Tasks)
            {
                foreach (PBQueueTimeInfo info in TempInfo)
                {
                    if (Task.Value.TypeInfo == info.type)
                    {
                        // A matching entry re-activates a row even if the VIP or alliance check
                        // above just hid it.
                        Task.Value.gameObject.SetActive(true);
                        Task.Value.SetInfoStrct(info, 0);
                        Count++;
                        break;
                    }
                    else
                    {
                        Task.Value.SetNormalStrct(Task.Value.TypeInfo, 0);
                    }
                }
            }

        }
        else
        {
            foreach (KeyValuePair<int, QueueTimeCity> Task in Tasks)
            {
                Task.Value.SetNormalStrct(Task.Value.TypeInfo, 0);
            }
        }

        // Unlike the research group, visibility is counted after matching, so rows switched on by
        // an entry are included.
        int activeCount = 0;
        foreach (KeyValuePair<int, QueueTimeCity> Task in Tasks)
        {
            if (Task.Value.gameObject.activeSelf)
            {
                activeCount++;
            }
        }
        if (Count > 0)
        {
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3].SetTime(NumSortTime(TempInfo));
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3].IsShow = true;
        }
        else
        {
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3].IsShow = false;
            QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3]._LineSpr.value = 0;
        }
        QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[3].SetTextNum(Count, activeCount);
        _Obj[3].GetComponent<UITable>().RepositionLate();

    }
    /// <summary>
    /// The caller must pass a non-empty list, since TimeList[0] seeds the choice. The method
    /// returns the entry with the largest remaining time, and on a tie the later entry wins. For
    /// example, finalTime 1000 and 1500 with server time 900 s gives 100 and 600, so the 1500 entry
    /// is returned.
    /// </summary>
    PBQueueTimeInfo NumSortTime(List<PBQueueTimeInfo> TimeList)
    {
        PBQueueTimeInfo _tempTime = TimeList[0];
        foreach (PBQueueTimeInfo TimeInfo in TimeList)
        {
            var tempInfo = TimeInfo;
            _tempTime = NumTimeValue(_tempTime) > NumTimeValue(tempInfo) ? _tempTime : tempInfo;
        }
        return _tempTime;
    }
    float NumTimeValue(PBQueueTimeInfo TimeInfo)
    {
        // finalTime is compared in seconds against server milliseconds divided by 1000. The result
        // is negative once the entry has passed its end.
        float NumTime = TimeInfo.finalTime - Game.GetServerTimeMs() / 1000;
        return NumTime;
    }


    /// <summary>
    /// 特殊的关于飞机领取的队列的状态(做剩余时间处理)
    /// </summary>
    public void SetFlyGet()
    {
        // Key 3 is the fourth making slot. Makings must already be filled by RepairOrMakingsInfo,
        // or this lookup throws.
        Makings[3].SetInfoStrct(null, 0);
        Makings[3].commQueue.QetueListUpdateFly((int)QueueTimeState.CollectFly);
        QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].IsShow = false;
        // The bar value is 1 here and 0 in SetFlyStrct. The sprite also switches between the two
        // names used in RepairOrMakingsInfo.
        QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._LineSpr.value = 1;
        QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._UpPic.spriteName = "DL-jindu_huang";
    }

    /// <summary>
    /// 特殊的关于飞机没领取的队列的状态(做剩余时间处理)
    /// </summary>
    public void SetFlyStrct()
    {
        // Puts the making button back to hidden, with an empty bar and the same sprite
        // RepairOrMakingsInfo sets when a type 9 entry matches.
        QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].IsShow = false;
        QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._LineSpr.value = 0;
        QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1]._UpPic.spriteName = "DL-jindu_lv";
    }
}
