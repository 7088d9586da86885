/*
 * Drives one row of a march queue list. It maps the march state to a queue kind, then shows or
 * hides the speed-up button. InitQueueTimeMarchInfo stores the march record and sets one of two
 * exclusive flags, and that flag chooses which timer path Update runs. Ordinary marches refresh
 * every frame and swap the name label between two texts every three seconds. Monster-arm marches
 * refresh once a second and deactivate the row when the time runs out. A button click may open the
 * item speed-up window, schedule a camera jump for the next Update, or request alliance marches
 * and wait for the HallWarAllianceMarches event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QueueTimeMarchInfo : MonoBehaviour
{
    #region 数据


    /// <summary>
    /// Starts as an empty record so reads made before initialization find an object. QTimeMarchInfo
    /// replaces it with the caller's record. Update reads curTime and targetTime from this same
    /// object every frame, so the countdown only moves if those fields change on that shared
    /// record.
    /// </summary>
    private net_pb.PBMarchInfo MarchInfo = new net_pb.PBMarchInfo();
    public UISlider queueSlider;
    public UILabel labName;
    public UILabel timeLab;

    public UIButton SpeedUpBtn;
    /// <summary>
    /// Chosen from the march state in QTimeMarchInfo. Its int value keys the ExlField_SlotsType
    /// lookups for the label texts. It is never reset there, so a state that no branch matches
    /// keeps the previous kind.
    /// </summary>
    private QueueTimeType QTimeType = QueueTimeType.QUEUE_NULL;
    /// <summary>
    /// Stored by InitQueueTimeMarchInfo, which also puts the key into the button's name.
    /// </summary>
    private int MarchKey = 0;
    /// <summary>
    /// 控制队列
    /// </summary>
    private bool bol = false;
    /// <summary>
    /// 资源队列
    /// </summary>
    private bool bol1 = false;

    #region 集结数据
    /// <summary>
    /// Set only after a click has sent an alliance-marches request. The event handler ignores every
    /// broadcast while this is false, and it clears the flag once it finds the matching rally.
    /// </summary>
    private bool isBtnClick = false; //是否为按钮点击
    private List<net_pb.PBMarchInfo> RallyMarchesList = new List<net_pb.PBMarchInfo>();
    #endregion

    #region 资源定时
    /// <summary>
    /// ClickQueueSpeedUp fills data with the land at the march target and raises ifShowData. Update
    /// then calls ShowLoadRes on the next frame, and ShowLoadRes lowers the flag again.
    /// </summary>
    WorldLandData data;
    bool ifShowData = false;
    /// <summary>
    /// Seconds until the next once-a-second refresh in Update. It starts at 0, so the first Update
    /// refreshes at once.
    /// </summary>
    double refreshCountTime = 0;
    #endregion

    /// <summary>
    /// Countdown for swapping the name label. changebol picks which of the two texts is shown when
    /// the countdown ends.
    /// </summary>
    private float TICKT_TIME = 3.0f;
    private bool changebol = false;


    #endregion

    #region 生命周期

    void Awake()
    {
        // Clears the slider before the first data arrives.
        queueSlider.value = 0;
    }

    void Start()
    {
    }

    void OnEnable()
    {
        // Subscribed here and removed in OnDisable. A row that deactivates itself in Update stops
        // reacting to broadcasts.
        Singleton<Game>.Instance.HallWarAllianceMarches += Instance_HallWarAllianceMarches;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.HallWarAllianceMarches -= Instance_HallWarAllianceMarches;
    }

    #endregion

    #region 事件

    /// <summary>
    /// Searches the broadcast for the rally whose rallyId matches this march. It opens the rally
    /// panel with the remaining time (targetTime minus curTime) and the troop list. The loading
    /// indicator closes and the button is re-enabled on every response, even when no rally matches.
    /// In that case isBtnClick stays set, and the next broadcast is handled as well.
    /// </summary>
    private void Instance_HallWarAllianceMarches(net_pb.S2CAllianceMarches Marches)
    {
        if (isBtnClick)
        {
            LittleLoading.Close();
            SpeedUpBtn.isEnabled = true;
            RallyMarchesList = new List<net_pb.PBMarchInfo>();
            RallyMarchesList = Marches.rally_marches;
            foreach (var item in RallyMarchesList)
            {
                if (item != null)
                {
                    if (item.rallyId.Equals(MarchInfo.rallyId))
                    {
                        GameObject detail1 = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/HallOfWar/HallOfWarRally", 0);
                        if (detail1 == null) return;
                        HallOfWarRally detail = detail1.GetComponent<HallOfWarRally>();
                        detail.InitRallyInfo(item, 0, (item.targetTime - item.curTime), Marches.rally_troops);
                        isBtnClick = false;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 加速按钮
    /// </summary>
    private void ClickQueueSpeedUp()
    {
        // States other than WAR, MONSTER_ARM and RALLY open the common item window with this
        // march's id and WorldUIMain's march speed-up callback.
        if (MarchInfo.state != (int)EMarchState.WAR && MarchInfo.state != (int)EMarchState.MONSTER_ARM && MarchInfo.state != (int)EMarchState.RALLY)
        {
            GameObject tp_panel = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemCommon", 0);
            if (tp_panel == null) return;
            ItemCommon ic = tp_panel.GetComponent<ItemCommon>();
            ic.InitItemCommon(7, WorldUIMain.Instance.MarchSpeenUpProcess, MarchInfo.marchId);

        }
        else if (MarchInfo.state == (int)EMarchState.MONSTER_ARM)
        {
            // Converts the target's land coordinates to a world unit and fetches that tile. The
            // camera work waits for the next Update. If the tile has no data, the click does
            // nothing.
            WorldUnit _wu = World.TransformLandToUnit(MarchInfo.target.x, MarchInfo.target.y);
            data = World.Instance.GetWorldLandData(_wu.x, _wu.y);
            if (data != null)
            {
                ifShowData = true;
            }
        }
        else
        {
            // RALLY marches of type RALLY_ATTACK or RALLY_WARRIOR open the world marches panel
            // directly. Every other rally type and every WAR march asks the server for alliance
            // marches and shows a ten-second loading indicator. It also disables the button until
            // Instance_HallWarAllianceMarches handles the reply.
            switch (MarchInfo.state)
            {
                case (int)EMarchState.RALLY:
                    switch (MarchInfo.marchType)
                    {
                        case (int)EWorldMarchType.RALLY_ATTACK:
                        case (int)EWorldMarchType.RALLY_WARRIOR:
                            WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/WorldUI/WorldMarchsUI", 0);
                            break;
                        default:
                            LittleLoading.Open(10.0f);
                            GameSendMsg.HallOfWarAllianceMarches();
                            SpeedUpBtn.isEnabled = false;
                            isBtnClick = true;
                            break;
                    }
                    break;
                default:
                    LittleLoading.Open(10.0f);
                    GameSendMsg.HallOfWarAllianceMarches();
                    SpeedUpBtn.isEnabled = false;
                    isBtnClick = true;
                    break;
            }
        }
    }

    private void ShowLoadRes()
    {
        // Non-resource tiles only move the camera; resource tiles also open the info view. Both
        // clear ifShowData so this runs once per click.
        if (data.res == null || (data.res.type != (int)EWorldArea.RESOURCE_LAND && data.res.type != (int)EWorldArea.RESOURCE_WOOD && data.res.type != (int)EWorldArea.RESOURCE_MINE && data.res.type != (int)EWorldArea.RESOURCE_FOOD))
        {
            if (WorldUIMain.Instance.isInWorld)
            {
                // In the world view, the camera moves to the MarchGotoPosition of this march's
                // manager. Target-tracking objects and the water position are then refreshed to
                // follow the camera.
                Vector3 pText = World.Instance.GetWorldMarchMgr(this.MarchInfo.marchId).MarchGotoPosition;
                World.Instance.GotoPixelPosition(pText.x, pText.y, true);
                WorldUnit unit = World.TransfromPixelToUnit(pText.x, pText.y); //中心点
                WorldUnit _unit = World.TransformUnitToLand(unit.x, unit.y);
                WorldInit.Instance.WorldUpdatePosByTarget.UpdatePosByTarget();
                WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
            }
            else
            {
                // Outside the world view, GotoWorld switches to the world instead of moving the
                // camera.
                GotoWorld();
            }
            ifShowData = false;
        }
        else if (data.res.type >= (int)EWorldArea.RESOURCE_LAND && data.res.type <= (int)EWorldArea.RESOURCE_FOOD)
        {
            if(!WorldUIMain.Instance.isInWorld)
            {
                GotoWorld();
            }
            else
            {
                Vector3 pText = World.Instance.GetWorldMarchMgr(this.MarchInfo.marchId).MarchGotoPosition;
                World.Instance.GotoPixelPosition(pText.x, pText.y, true);
                WorldUnit unit = World.TransfromPixelToUnit(pText.x, pText.y); //中心点
                WorldUnit _unit = World.TransformUnitToLand(unit.x, unit.y);
                WorldInit.Instance.WorldUpdatePosByTarget.UpdatePosByTarget();
                WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
            }

            // The resource info view opens after the camera step in both paths.
            WorldUIMain.Instance.WorldResInfoLocal(data);
            ifShowData = false;
        }
    }

    public void GotoWorld()
    {
        // Closes every panel and records the march id in the static CurrentMarchID, so the world
        // side can read which march to focus. MoveCloud runs only when the world view is not
        // already shown.
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldMarchMgr.CurrentMarchID = MarchInfo.marchId;
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.MoveCloud();
            WorldUIMain.Instance.MoveCloud();
        }
    }

    #endregion

    #region 内部 数据

    public void InitQueueTimeMarchInfo(int key, net_pb.PBMarchInfo info)
    {
        MarchKey = key;
        // Gives the button a per-row name, e.g. key 2 gives "marchTime2".
        SpeedUpBtn.name = "marchTime" + key;
        QTimeMarchInfo(info);
    }

    private void QTimeMarchInfo(net_pb.PBMarchInfo info)
    {
        MarchInfo = info;
        SpeedUpBtn.gameObject.SetActive(true);
        // ARM, ATTACK and SEARCH_ARM count as marching with the button shown. MONSTER_ARM becomes
        // the resource kind, WAR and RALLY become war, and AIRSHIP_BEATEN becomes alliance repair.
        // These three hide the button and turn its label black. BACKING becomes returning and also
        // clears the matching watch-tower fight entry.
        if (MarchInfo.state == (int)EMarchState.ARM || MarchInfo.state == (int)EMarchState.ATTACK || MarchInfo.state == (int)EMarchState.SEARCH_ARM)
        {
            QTimeType = QueueTimeType.QUEUE_MARING;
        }
        else if (MarchInfo.state == (int)EMarchState.MONSTER_ARM)
        {
            SpeedUpBtn.gameObject.SetActive(false);
            QTimeType = QueueTimeType.QUEUE_RESOURCE;
            if (SpeedUpBtn.GetComponentInChildren<UILabel>() != null)
            {
                SpeedUpBtn.GetComponentInChildren<UILabel>().GetComponent<UIWidget>().color = Color.black;
            }

        }
        else if (MarchInfo.state == (int)EMarchState.BACKING)
        {
            QTimeType = QueueTimeType.QUEUE_RETURNING;
            //删除【有战斗的军队】界面，和红框
            FindTargetPoint(info.target.x, info.target.y);
        }
        else if (MarchInfo.state == (int)EMarchState.WAR || MarchInfo.state == (int)EMarchState.RALLY)
        {
            QTimeType = QueueTimeType.QUEUE_WAR;
            SpeedUpBtn.gameObject.SetActive(false);

            if (SpeedUpBtn.GetComponentInChildren<UILabel>() != null)
                SpeedUpBtn.GetComponentInChildren<UILabel>().GetComponent<UIWidget>().color = Color.black;
        }
        else if (MarchInfo.state == (int)EMarchState.AIRSHIP_BEATEN)
        {
            QTimeType = QueueTimeType.QUEUE_ALLIANCEREPAIR;
            SpeedUpBtn.gameObject.SetActive(false);

            if (SpeedUpBtn.GetComponentInChildren<UILabel>() != null)
                SpeedUpBtn.GetComponentInChildren<UILabel>().GetComponent<UIWidget>().color = Color.black;

        }
        string icon = ExlField_SlotsType.GetSlotsIcon((int)QTimeType);
        string background = ExlField_SlotsType.GetBackground((int)QTimeType);
        // The row starts on the queue-type text, and Update later swaps it with InitShowInfo's
        // text.
        InitShowTypeInfo();
        // Only QUEUE_RESOURCE uses the once-a-second path in Update. Every other kind, QUEUE_NULL
        // included, uses the per-frame path. The two flags are always set opposite to each other.
        if (QTimeType != QueueTimeType.QUEUE_RESOURCE)
        {
            bol = true;
            bol1 = false;
        }
        else
        {
            bol = false;
            bol1 = true;
        }
    }

    /// <summary>
    /// 设置加速按钮文字
    /// </summary>
    /// <param name="temp"></param>
    private void SetText(string temp)
    {
        // Returns quietly when the button has no label child.
        if (SpeedUpBtn.GetComponentInChildren<UILabel>() == null) return;
        SpeedUpBtn.GetComponentInChildren<UILabel>().text = temp;
    }

    /// <summary>
    /// 删除有战斗的军队信息
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    private void FindTargetPoint(int x, int y)
    {
        // Each pass of the inner loop scans the watch-tower list for FIGHT_NORMAL entries whose
        // target point equals (x, y). The first hit is removed, the red frame and red light are
        // switched off, and the pass ends. The break right after Remove stops the enumerator from
        // moving on over the changed list. An entry of that type with no target point ends the
        // current pass. The outer loop repeats the scan as many times as the list's Count, which
        // it reads again on each iteration.
        for (int i = 0; i < Game.MyMarchListMgr.WatchTowerInfoList.Count; i++)
        {
            foreach (net_pb.S2CWatchInfo info in Game.MyMarchListMgr.WatchTowerInfoList)
            {
                if (info.type == (int)EWarType.FIGHT_NORMAL)
                {
                    if (info.hint.target == null || info.hint.target.point == null)
                    {
                        break;
                    }
                    if (x == info.hint.target.point.x && info.hint.target.point.y == y)
                    {
                        Game.MyMarchListMgr.WatchTowerInfoList.Remove(info);
                        if (WorldUIMain.Instance.RedKuang.gameObject.activeSelf)
                        {
                            WorldUIMain.Instance.RedKuang.gameObject.SetActive(false);
                        }
                        WorldUIMain.Instance.SetRedLight(false);
                        break;
                    }
                }
            }
        }
    }

    #region 时间
    /// <summary>
    /// 切换地方标签和描述
    /// </summary>
    private void InitShowInfo()
    {
        // The format text comes from the table by queue kind. Returning marches use their origin
        // and all others use their target. Both are converted from land to unit to view
        // coordinates before formatting. MONSTER_ARM formats 0 and getCount. WAR and
        // AIRSHIP_BEATEN use the text unformatted. Any other state, RALLY included, leaves the
        // label empty.
        string tempShowInfo = ExlField_SlotsType.GetSlotsShowInfo((int)QTimeType);
        string value = string.Empty;

        WorldUnit unit = World.TransformLandToUnit(MarchInfo.target.x, MarchInfo.target.y);
        if (MarchInfo.state == (int)EMarchState.BACKING)
        {
            unit = World.TransformLandToUnit(MarchInfo.origin.x, MarchInfo.origin.y);
        }

        WorldUnit _unit = World.TransformUnitToViewUnit(unit.x, unit.y);

        if (MarchInfo.state == (int)EMarchState.ARM || MarchInfo.state == (int)EMarchState.ATTACK || MarchInfo.state == (int)EMarchState.SEARCH_ARM)
        {
            value = string.Format(tempShowInfo, _unit.x, _unit.y);
        }

        else if (MarchInfo.state == (int)EMarchState.MONSTER_ARM)
        { value = string.Format(tempShowInfo, 0, MarchInfo.getCount); }
        else if (MarchInfo.state == (int)EMarchState.BACKING)
        {
            value = string.Format(tempShowInfo, _unit.x, _unit.y);
        }
        else if (MarchInfo.state == (int)EMarchState.WAR || MarchInfo.state == (int)EMarchState.AIRSHIP_BEATEN)
        {
            value = tempShowInfo;
        }
        labName.text = value;
    }

    /// <summary>
    /// 初始化描述——（在行军，召回等）
    /// </summary>
    private void InitShowTypeInfo()
    {
        labName.text = ExlField_SlotsType.GetSlotsShowType((int)QTimeType);
    }
    #endregion

    private void Update()
    {
        // Runs first so a camera jump requested by a click happens within one frame.
        if (ifShowData)
        {
            ShowLoadRes();
        }

        //控制队列
        if (bol == true)
        {

            // Remaining seconds are truncated to an int before formatting, e.g. targetTime 120 and
            // curTime 30 pass 90. The slider shows curTime as a share of targetTime. Once curTime
            // reaches targetTime, the flag drops, and the label and label swapping freeze on their
            // last values.
            timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)(MarchInfo.targetTime - MarchInfo.curTime));
            queueSlider.value = MarchInfo.curTime / MarchInfo.targetTime;
            if (MarchInfo.curTime >= MarchInfo.targetTime)
            {
                bol = false;
            }
            // Uses RealTime.deltaTime and counts down from 3. Each time it hits zero it resets and
            // swaps between the location text and the queue-type text.
            TICKT_TIME -= RealTime.deltaTime;
            if (TICKT_TIME <= 0)
            {
                if (changebol == true)
                {
                    InitShowInfo();
                    TICKT_TIME = 3.0f;
                    changebol = false;
                }
                else
                {
                    InitShowTypeInfo();
                    TICKT_TIME = 3.0f;
                    changebol = true;
                }
            }
        }

        //资源行军队列
        if (refreshCountTime > 0)
        {
            // This timer runs whichever flag is set. When it reaches zero it resets to one second
            // and does a single refresh of the resource path.
            refreshCountTime -= RealTime.deltaTime;
        }
        else
        {
            refreshCountTime = 1f;
            if (bol1 == true)
            {
                // While time remains, the name label shows table text 1030 and the time and slider
                // refresh. Once curTime passes targetTime, the whole row deactivates, which also
                // triggers OnDisable and drops its event subscription.
                if (MarchInfo.curTime <= MarchInfo.targetTime)
                {
                    float marched = (float)(MarchInfo.getCount / MarchInfo.targetTime * MarchInfo.curTime);
                    timeLab.text = string.Empty;
                    string tempShowInfo = ExlField_SlotsType.GetSlotsShowInfo((int)QTimeType);
                    labName.text = ExlDataMgr.GetText(1030);
                    timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)(MarchInfo.targetTime - MarchInfo.curTime));
                    queueSlider.value = MarchInfo.curTime / MarchInfo.targetTime;
                }
                else
                {
                    bol1 = false;
                    gameObject.SetActive(false);
                }
            }
        }
    }
    #endregion
}
