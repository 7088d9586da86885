/*
 * Shows one march in the queue by switching among three MarchQueueMore child views, one each for
 * returning, marching and stationed marches, picked from the march's state and type.
 * InitQueueTimeMarchInfo stores the march, key, button index and optional formation, then
 * derailMarchState activates the matching view and passes that data on. Enabling the component
 * subscribes to the alliance-marches and language-change events and re-runs the routing; disabling
 * unsubscribes both, so a language change re-routes with the stored data. Alliance march data
 * opens the rally panel for the stored march, but only after isBtnClick has been set.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class MarchQueueTimeList : MonoBehaviour
{

    //基础组件
    public UISlider queueSlider;
    public UILabel labName;
    public UILabel timeLab;
    public UIButton SpeedUpBtn;
#region //目标坐标区域

    public UILabel TargetPoint;

    #endregion
    public UILabel TargetLab;
    public UISprite ItemSpr;
    private int MarchKey;
    //-----------------------------

    //进程数据
    private PBMarchInfo MarchInfo = new PBMarchInfo();
   

    //时间状态
    private QueueTimeType QTimeType = QueueTimeType.QUEUE_NULL;

    private int _BtIndex;
    public GameObject BackBtn;
    public GameObject SpeedItemBtn;
    private float TICKT_TIME = 3;

    //--------------------------------------------
    public string titleType;
    public MarchQueueMore marchQueueRunning;
    public MarchQueueMore marchQueueReturn;
    public MarchQueueMore marchQueueSupport;

    void Start()
    {
    }

    private bool bol = false;
    private bool bol1 = false;
    private bool isBtnClick = false;
    private List<PBMarchInfo> RallyMarchesList = new List<PBMarchInfo>();
    void OnEnable()
    {
        Singleton<Game>.Instance.HallWarAllianceMarches += Instance_HallWarAllianceMarches;
        Singleton<Game>.Instance.ChangeLanguageEvt += derailMarchState;
        derailMarchState();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.HallWarAllianceMarches -= Instance_HallWarAllianceMarches;
        Singleton<Game>.Instance.ChangeLanguageEvt -= derailMarchState;
    }

    /// <summary>
    /// Does nothing unless isBtnClick is set. It closes the loading indicator, re-enables the
    /// speed-up button, and opens the rally panel for the first rally whose rallyId equals the
    /// stored march's rallyId.
    /// </summary>
    void Instance_HallWarAllianceMarches(S2CAllianceMarches Marches)
    {
        if (isBtnClick)
        {
            LittleLoading.Close();
            SpeedUpBtn.isEnabled = true;
            RallyMarchesList = new List<PBMarchInfo>();
            RallyMarchesList = Marches.rally_marches;
            foreach (var item in RallyMarchesList)
            {
                // Null entries in the server list are skipped.
                if (item == null) continue;
                if (item.rallyId.Equals(MarchInfo.rallyId))
                {
                    GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/HallOfWar/HallOfWarRally", 0);
                    if (go == null)
                    {
                        // Returning here leaves isBtnClick set, so a later broadcast can try again
                        // to open the panel.
                        return;
                    }
                    HallOfWarRally hallof = go.GetComponent<HallOfWarRally>();
                    // Remaining time is targetTime minus curTime: a target of 120 with a current
                    // time of 100 gives 20.
                    hallof.InitRallyInfo(item, 0, item.targetTime - item.curTime, Marches.rally_troops);
                    isBtnClick = false;
                    break;
                }

            }
        }
    }

    S2CWarShipFormation shipFormation;

    PBMarchInfo info;

    int commandPower;

    /// <summary>
    /// When a formation is given, its battle button at slot formationId - 1 also gets this march's
    /// time, so formation 1 maps to slot 0.
    /// </summary>
    public void InitQueueTimeMarchInfo(int key, PBMarchInfo info, int BtIndex = 0, S2CWarShipFormation shipFormation = null)
    {
        if (shipFormation != null)//部队换班的不做处理
        {
            QueueTimeBattleUI.Instance.BattleButtonUIList[shipFormation.formationId - 1].SetTime(info);
        }
        // MarchInfo and info refer to the same object. MarchInfo drives the state checks, and info
        // is what the child views receive.
        MarchInfo = info;
        _BtIndex = BtIndex;
        this.info = info;
        this.shipFormation = shipFormation;
        MarchKey = key;
        derailMarchState();
    }

    private void derailMarchState()
    {
        // Order matters: a RETURN state, or a REPATRIATE or OCCUPY_RETURN march type, wins over
        // every later branch. A REPATRIATE march in a RUNNING state therefore shows the return
        // view. If no branch matches, the views stay as they were.
        if (MarchInfo.state == (int)Constants.MARCH_STATE.RETURN || MarchInfo.marchType == (int)Constants.MARCH_TYPE.REPATRIATE || MarchInfo.marchType == (int)Constants.MARCH_TYPE.OCCUPY_RETURN)//返回
        {
            marchQueueRunning.gameObject.SetActive(false);
            marchQueueSupport.gameObject.SetActive(false);
            marchQueueReturn.gameObject.SetActive(true);
            marchQueueReturn.InitQueueTimeMarchInfo(MarchKey, info, _BtIndex, shipFormation);
            marchQueueReturn.MarchReturn();
        }
        else if (MarchInfo.state == (int)Constants.MARCH_STATE.RUNNING || MarchInfo.state == (int)Constants.MARCH_STATE.CA_ATTACK_GATE_ING || MarchInfo.state == (int)Constants.MARCH_STATE.FIGHTING || MarchInfo.state == (int)Constants.MARCH_STATE.ARRIVED || MarchInfo.state == (int)Constants.MARCH_STATE.INEFFECTIVEING)//行军
        {
            marchQueueRunning.gameObject.SetActive(true);
            marchQueueSupport.gameObject.SetActive(false);
            marchQueueReturn.gameObject.SetActive(false);
            marchQueueRunning.InitQueueTimeMarchInfo(MarchKey, info, _BtIndex, shipFormation);
            marchQueueRunning.MarchRunning();
        }
        else if (MarchInfo.state == (int)Constants.MARCH_STATE.BACK_TARGE || MarchInfo.state == (int)Constants.MARCH_STATE.CAMPING || MarchInfo.state == (int)Constants.MARCH_STATE.CAMPING_RETURNING || MarchInfo.state == (int)Constants.MARCH_STATE.BACK_TARGE_ING)//驻扎 在对方驻地,返回对方驻地
        {
            marchQueueRunning.gameObject.SetActive(false);
            marchQueueSupport.gameObject.SetActive(true);
            marchQueueReturn.gameObject.SetActive(false);
            marchQueueSupport.InitQueueTimeMarchInfo(MarchKey, info, _BtIndex, shipFormation);
            marchQueueSupport.MarchSupport();
        }
    }

    private WorldLandData data;
    private bool ifShowData = false;
}
