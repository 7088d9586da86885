/*
 * Keeps the wounded troop list from the server and a client-side heal queue. Init replaces the
 * list, sorts it by rank then type, clears the queue, recomputes WoundNum and notifies the game. A
 * heal countdown set from a server timestamp runs down in Update, which must be called each frame,
 * and sends an end message when it passes zero.
 */
using System.Collections.Generic;
using net_pb;

public class HospitalMgr
{
    //伤兵总数
    public int WoundNum = 0;

    //医院的治疗剩余倒计时时间
    private float CutDownTime = 0;
    //网络下发多个数量，客户端自己排序
    private List<S2CTroopInfo> _WoundTroopInfo = new List<S2CTroopInfo>();
    //展一个状态当前的伤兵总数量和，要治疗的伤兵数据， 另外机制中，有两部分伤兵(医院内轨道内，和外部)
    //内部客户端自己管理队列
    public List<C2SCureTroop> TroopToHeal = new List<C2SCureTroop>();

    //观察者模式
    public delegate void OnTroopHealChangeDelegate();
    public event OnTroopHealChangeDelegate OnTroopHealChangeEvt;
    public List<S2CTroopInfo> WoundTroopInfo
    {
        get { return _WoundTroopInfo; }
        set { _WoundTroopInfo = value; }
    }
    public void MonitorTroopHealChange()
    {
        if (OnTroopHealChangeEvt != null)
        {
            OnTroopHealChangeEvt();
        }
    }

    //获取新增部分
    public int GetAllWound()
    {
        // With an empty heal queue the stored WoundNum is returned; otherwise the queued counts
        // are summed, so entries of 5 and 7 give 12.
        if (TroopToHeal == null || TroopToHeal.Count == 0)
        {
            return WoundNum;
        }
        int add = 0;
        for (int i = 0; i < TroopToHeal.Count; i++)
        {
            add += TroopToHeal[i].count;
        }

        return add;
    }

    public void SetCutDownTime(int countdown)
    {
        if (countdown == 0)
        {
            CutDownTime = 0;
            return;
        }
        //毫秒时间戳转为秒的时间戳
        CutDownTime = countdown - Game.GetServerTimeMs()/1000;
    }

    public void Update()
    {
        if (CutDownTime > 0)
        {
            CutDownTime -= RealTime.deltaTime;
        }
        // Checked after the decrement so the frame that crosses zero sends the end message, and
        // resetting to 0 keeps it from repeating.
        if (CutDownTime < 0)
        {
            GameSendMsg.C2SWoundCutDownTimeEnd();
            CutDownTime = 0;
        }
    }

    public float GetCountDown()
    {
        return CutDownTime;
    }

    public void Init(S2CTroop Info)
    {
        _WoundTroopInfo.Clear();

        _WoundTroopInfo.AddRange(Info.troops);
        
        //排序
        _WoundTroopInfo.Sort(TroopCamparator);

        TroopToHeal.Clear();

        //更新总数增量
        WoundNum = GetNum();

        Game.MonitorS2CWound();
    }

    private int GetNum()
    {
        int sum = 0;
        for (int i = 0; i < _WoundTroopInfo.Count; i++)
        {
            sum += _WoundTroopInfo[i].count;

        }
        return sum;
    }


    public int GetCountByShipId(int id)
    {
        for (int i = 0; i < _WoundTroopInfo.Count; i++)
        {
            if (_WoundTroopInfo[i].id == id)
            {
                return _WoundTroopInfo[i].count;
            }
        }

        return 0;
    }

    /// <summary>
    /// Higher rank sorts first, then higher type within equal rank, so rank 3 comes before rank 2.
    /// Rows missing from the config compare equal.
    /// </summary>
    public static int TroopCamparator(S2CTroopInfo troop1, S2CTroopInfo troop2)
    {
        ExlData cfg = ExlDataMgr.Troop;

        ExlRow data1 = cfg.GetRowById(troop1.id);
        ExlRow data2 = cfg.GetRowById(troop2.id);

        if (data1 == null || data2 == null)
        {
            return 0;
        }

        int rank1 = (int) data1.GetRowField(ExlField_Troop.TroopRank);
        int type1 = (int) data1.GetRowField(ExlField_Troop.TroopType);

        int rank2 = (int) data2.GetRowField(ExlField_Troop.TroopRank);
        int type2 = (int) data2.GetRowField(ExlField_Troop.TroopType);

        if (rank1 > rank2)
        {
            return -1;
        }
        if (rank1 < rank2)
        {
            return 1;
        }

        if (rank1 == rank2)
        {
            if (type1 > type2)
            {
                return -1;
            }
            if (type1 < type2)
            {
                return 1;
            }
        }

        return 0;
    }
}
