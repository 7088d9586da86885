/*
 * Drives a column of up to six strategy buttons and their slide-out detail panels for the player's
 * fleet formations and marches. Game events (queue time updates and finishes, formation changes,
 * march changes) all funnel into ShowButtonPostionByItem, which rebuilds the buttons: one per
 * formation from Game.DockMgr.WarShipFormation, plus one trailing button for the player's own
 * marches. A button click goes through OnClickButton to ShowSliderPanel, which toggles the
 * matching panel using the isClick flags held on QueueTimeUI.Instance. ResetPosition,
 * AllResetPostion and ResetBtPostion return panels and buttons to fixed rest positions.
 * BattleListByWidth then maps those rest y values to panel y offsets.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;

public class QueueTimeBattleUI : MonoBehaviour {

    /// <summary>
    /// Buttons are addressed by tag - 1. Tag 1 is element 0, and so on up to tag 6. ResetPosition
    /// touches elements 0 to 5 directly, so the array needs at least six entries.
    /// </summary>
    public QueueTimeBattleButtonUI[] BattleButtonUIList;
    /// <summary>
    /// Its battlePanel array runs parallel to BattleButtonUIList. The panel at index n slides out
    /// beside button n.
    /// </summary>
    public QueueTimeCPanel queueTimeCpanel;
    private int TagIndex = 0;
    /// <summary>
    /// ShowSliderPanel and ResetPosition read and write the isClick flags on QueueTimeUI.Instance,
    /// not these fields.
    /// </summary>
    public bool isClick1 = false;
    public bool isClick2 = false;
    public bool isClick3 = false;
    public bool isClick4 = false;
    public bool isClick5 = false;
    public bool isClick6 = false;
    public UISprite SouctHelpTrafficSpr;
    public UISprite RallySpr;
    public GameObject WorldTimePanel;
    public GameObject WorldQueueTimePanel;
    public GameObject Panel;

    TweenState State = TweenState.TWEENDOWN;

    /// <summary>
    /// Assigned in Awake. The last enabled instance wins.
    /// </summary>
    public static QueueTimeBattleUI Instance;

    public UIScrollView MarchScrollView;
    /// <summary>
    /// 出征队列
    /// </summary>
	List<GameObject> marchInfoList = new List<GameObject>();
    private bool isOpenTimePanel = false;

    private GameObject timeBattlePrefab;
    private PBMarchInfo MarchInfo;
    private S2CWarShipFormation WarShipFormation;
    private SpringPanel springPanel;
    /// <summary>
    /// The static Instance is set before any other component's Start can read it. The prefab is
    /// loaded only when the field is still null.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        if(timeBattlePrefab == null)
        {
            timeBattlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/MarchQueueTimeList");
        }
    }
	/// <summary>
	/// Each of these subscriptions is paired with a removal in OnDisable. Without that pairing, the
	/// Game singleton would keep calling into a disabled or destroyed component. The buttons are
	/// rebuilt immediately on enable, so they reflect state that changed while the object was
	/// hidden.
	/// </summary>
	void OnEnable() {
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeFinish;
        Singleton<Game>.Instance.OneFormation += UpdateOneFormation;
        Singleton<Game>.Instance.OneFormationState += FormationChangState;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += MarchChangeEvt;

        InitItemQueueTime();
        Respostion();
    }
    
    /// <summary>
    /// A march change rebuilds the whole button column. The march info is not inspected.
    /// </summary>
    void MarchChangeEvt(PBMarchInfo info)
    {
        ClearPanelState();
    }

    /// <summary>
    /// The loading indicator is closed before the rebuild. This covers the case where it was opened
    /// while waiting for this formation state reply.
    /// </summary>
    void FormationChangState(PBIntKeyValue info)
    {
        LittleLoading.Close();
        InitItemQueueTime();
    }

    void UpdateOneFormation(S2CWarShipFormation info)
    {
        LittleLoading.Close();
        InitItemQueueTime();
    }
	/// <summary>
	/// Removes exactly the five handlers added in OnEnable.
	/// </summary>
	void OnDisable() {
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeFinish;
        Singleton<Game>.Instance.OneFormation -= UpdateOneFormation;
        Singleton<Game>.Instance.OneFormationState -= FormationChangState;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= MarchChangeEvt;
    }

    private void QueueTimeFinish(QueueTimeType type)
    {
        InitItemQueueTime();
    }

    /// <summary>
    /// After the rebuild, a guide check runs on every queue time tick. SendGuide does the same when
    /// the tag 1 panel finishes sliding out.
    /// </summary>
    private void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
        InitItemQueueTime();

        Game.C2CGuide();
    }
    /// <summary>
    /// 出征列表
    /// </summary>
    void InitItemQueueTime()
    {
        ClearPanelState();
    }
    /// <summary>
    /// 显示策略按钮
    /// </summary>
    void ShowButtonPostionByItem()
    { 
        for (int i = 0; i < BattleButtonUIList.Length; i++)
        {
            BattleButtonUIList[i].gameObject.SetActive(false);
        }
        //策略按钮
        int ButtonIndex = 0;
        // ButtonIndex follows the formation order of the dock manager. With more formations than
        // buttons, there is no slot left over for the march button.
        foreach (var item in Game.DockMgr.WarShipFormation)
        {
            InitFormation(item, ButtonIndex);
            BattleButtonUIList[ButtonIndex].gameObject.SetActive(true);
            ButtonIndex++;
        }
        var formationMarch = MarchSort();
        if(formationMarch.Count != 0)
        {
            // The march button always sits right after the last formation, at index
            // WarShipFormation.Count. Its click icon is hidden, and its label is the march count
            // rather than a formation id.
            BattleButtonUIList[Game.DockMgr.WarShipFormation.Count].gameObject.SetActive(true);
            BattleButtonUIList[Game.DockMgr.WarShipFormation.Count].IsClickIcon.SetActive(false);          
            BattleButtonUIList[Game.DockMgr.WarShipFormation.Count]._FormationText.text = formationMarch.Count.ToString();
            InitFormationMarch(formationMarch, Game.DockMgr.WarShipFormation.Count);
        }
        else
        {
            // ButtonIndex now equals the formation count, so the panel that would belong to the
            // march button is hidden. The scroll view is then re-enabled and repositioned.
            queueTimeCpanel.battlePanel[ButtonIndex].gameObject.SetActive(false);
            Respostion();
        }
    }

    /// <summary>
    /// Collects only marches whose roleId matches the local player's role_id. They fall into three
    /// groups appended in a fixed order: scout, then the four garrison-type marches, then explore
    /// and rally marches. Marches of any other type are left out, so they neither count on the
    /// march button nor reach the panel.
    /// </summary>
    List<PBMarchInfo> MarchSort()
    {
        List<PBMarchInfo> list = new List<PBMarchInfo>{};

        List<PBMarchInfo> list1 = new List<PBMarchInfo>();
        List<PBMarchInfo> list3 = new List<PBMarchInfo>();
        List<PBMarchInfo> list4 = new List<PBMarchInfo>();
        foreach (var item in Game.MyMarchListMgr.MyBattleMarchInfoList)
        {
            if (item.Value.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                if (item.Value.marchType == (int)PBMarchType.SCOUT)//侦查
                {
                    list1.Add(item.Value);
                }
                if (item.Value.marchType == (int)PBMarchType.FORTRESS || item.Value.marchType == (int)PBMarchType.ULGRARDEFENCECENTER
                    || item.Value.marchType == (int)PBMarchType.GAMING_DEFEND || item.Value.marchType == (int)PBMarchType.IMMORTAL_BOX)//驻防
                {
                    list4.Add(item.Value);
                }
                if (item.Value.marchType == (int)PBMarchType.EXPLORE || item.Value.marchType == (int)PBMarchType.RALLY_REDEEM 
                    || item.Value.marchType == (int)PBMarchType.RALLY_ATTACK)//出击
                {
                    list3.Add(item.Value);
                }
            }

        }
        list.AddRange(list1);
        list.AddRange(list4);
        list.AddRange(list3);

        return list;
    }
    /// <summary>
    /// Kept as a separate entry point so that MarchChangeEvt and InitItemQueueTime share one
    /// rebuild path.
    /// </summary>
    void ClearPanelState() {
        ShowButtonPostionByItem();
    }

    /// <summary>
    /// 出征按钮
    /// </summary>
    public void OnClickButton(string tag)
    {
        if (Worldteleport.Instance != null) //传送时不不要打开策略
        {
            UnityEngine.Object.Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        ShowSliderPanel(Int32.Parse(tag));
    }

    /// <summary>
    /// A null formation leaves its button untouched. The caller still activates that button. FREE,
    /// ASSEMBLE, DEFEND and REPAIRE share one setup and differ only in the sprite. GOOUT goes
    /// straight to the panel without touching label, sprite or TagIndex. Any other state value
    /// changes nothing.
    /// </summary>
    public void InitFormation(S2CWarShipFormation warShipFormation ,int index)
    {
        if (warShipFormation == null)
        {
            return;
        }

        switch (warShipFormation.state)
        {
            case (int)FormationState.FREE:
                TagIndex = index;
                // Text id 6052 is used as a format string, with the formation id as its single
                // argument.
                BattleButtonUIList[index]._FormationText.text = string.Format(ExlDataMgr.GetText(6052), warShipFormation.formationId);
                BattleButtonUIList[index].SpriteIcon.spriteName = "DL-kongzhi";
                BattleFree(warShipFormation, index);
                break;
            case (int)FormationState.ASSEMBLE:
                TagIndex = index;
                BattleButtonUIList[index]._FormationText.text = string.Format(ExlDataMgr.GetText(6052), warShipFormation.formationId);
                BattleButtonUIList[index].SpriteIcon.spriteName = "DL-daimingzhong";
                BattleFree(warShipFormation, index);
                break;
            case (int)FormationState.DEFEND:
                TagIndex = index;
                BattleButtonUIList[index]._FormationText.text = string.Format(ExlDataMgr.GetText(6052), warShipFormation.formationId);
                BattleButtonUIList[index].SpriteIcon.spriteName = "DL-zhufang";
                BattleFree(warShipFormation, index);
                break;
            case (int)FormationState.REPAIRE:
                TagIndex = index;
                BattleButtonUIList[index]._FormationText.text = string.Format(ExlDataMgr.GetText(6052), warShipFormation.formationId);
                BattleButtonUIList[index].SpriteIcon.spriteName = "DL-weixiuzhong";
                BattleFree(warShipFormation, index);
                break;
            case (int)FormationState.GOOUT:
                GoOut(warShipFormation, index);
                break;
            case (int)FormationState.RALLY:
                TagIndex = index;
                BattleButtonUIList[index]._FormationText.text = string.Format(ExlDataMgr.GetText(6052), warShipFormation.formationId);
                BattleButtonUIList[index].SpriteIcon.spriteName = "DL-jijie";
                Rally(warShipFormation, index);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 空闲
    /// </summary>
    void BattleFree(S2CWarShipFormation warShipFormation, int index)
    {
        BattleButtonUIList[index].IsShow = false;
        BattleButtonUIList[index].BtUpdateSilder.value = 0;
        queueTimeCpanel.InitFree(warShipFormation, index);
    }
    /// <summary>
    /// 出征
    /// </summary>
	public void InitFormationMarch(List<PBMarchInfo> march, int index, int i = 0)
    {     
        // List.Sort is not stable. Marches with equal remaining time may therefore lose the group
        // order produced by MarchSort.
        march.Sort(MarchListSort);
        if (march != null )
        {
            foreach (var item in march)
            {             
                var timeInfo = item;
                TagIndex = index;
                // The scout icon applies only in the going, back or arrive states. A scout in any
                // other state leaves the previous sprite.
                if (timeInfo.state == (int)MarchState.MARCH_STATE_GOING || timeInfo.state == (int)MarchState.MARCH_STATE_BACK 
                    || timeInfo.state == (int)MarchState.MARCH_STATE_ARRIVE)
                {
                    if (timeInfo.marchType == (int)PBMarchType.SCOUT)//侦查
                    {
                        BattleButtonUIList[index].SpriteIcon.spriteName = "DL-zhencha";
                    }
                }

                // The fortress icon uses a different state set from scout and explore. It includes
                // unload, unset, collect and the defence-centre unload state, but not arrive.
                if (timeInfo.state == (int)MarchState.MARCH_STATE_GOING || timeInfo.state == (int)MarchState.MARCH_STATE_BACK 
                     || timeInfo.state == (int)MarchState.MARCH_STATE_UNLOAD || timeInfo.state == (int)MarchState.MARCH_STATE_UNSET
                     || timeInfo.state == (int)MarchState.MARCH_STATE_COLLECT || timeInfo.state == (int)MarchState.MARCH_UnLoad_ULTRA_DEFENSE_CENTER)
                {
                    if (timeInfo.marchType == (int)PBMarchType.FORTRESS)//要塞驻守
                    {
                        BattleButtonUIList[index].SpriteIcon.spriteName = "DL-fangbaozhongxin";
                    }
                }

                if (timeInfo.state == (int)MarchState.MARCH_STATE_GOING || timeInfo.state == (int)MarchState.MARCH_STATE_BACK 
                    || timeInfo.state == (int)MarchState.MARCH_STATE_ARRIVE)
                {
                    if (timeInfo.marchType == (int)PBMarchType.EXPLORE)//探索
                    {
                        BattleButtonUIList[index].SpriteIcon.spriteName = "DL-yunshu";
                    }
                }

                // Rally attack and rally redeem marches set this icon in every state.
                if (timeInfo.marchType == (int)PBMarchType.RALLY_ATTACK || 
                    timeInfo.marchType == (int)PBMarchType.RALLY_REDEEM)//集结
                {
                   BattleButtonUIList[index].SpriteIcon.spriteName="DL-zhiyuan";
                }
                
               
            }

            queueTimeCpanel.InitMarch(march, index);
        }
    }

    /// <summary>
    /// Orders by remaining time, targetTime minus curTime, ascending. Example: x with target 100
    /// and cur 70 has 30 left, and y with target 50 and cur 40 has 10 left. The result is 1, so y
    /// comes first.
    /// </summary>
    int MarchListSort(PBMarchInfo x, PBMarchInfo y)
    {
        if ((x.targetTime - x.curTime) > (y.targetTime - y.curTime)) return 1;
            if ((x.targetTime - x.curTime) < (y.targetTime - y.curTime))  return -1;
            return 0; 
    }

    /// <summary>
    /// 战役
    /// </summary>
    void GoOut(S2CWarShipFormation formation, int index)
    {
        queueTimeCpanel.InitGoOut(formation, index);
    }
    /// <summary>
    /// 集结
    /// </summary>
	void Rally(S2CWarShipFormation formation, int index)
    {
        queueTimeCpanel.InitRally(formation, index);
    }

    /// <summary>
    /// Dragging is allowed only while no detail panel is open. Opening a panel passes true to
    /// freeze the list under it.
    /// </summary>
    void SetDargScroll(bool isPanelOpen = false)
    {
        if(isPanelOpen == false)
        {
            MarchScrollView.enabled = true;
        }
        else
        {
            MarchScrollView.enabled= false;
        }
    }

    /// <summary>
    /// Drag is restored before the repositioning. RepositionLate defers the layout, so it picks up
    /// buttons that were just activated or hidden.
    /// </summary>
    void Respostion()
    {
        SetDargScroll();
        if (MarchScrollView != null)
        {
            MarchScrollView.RepositionLate();
        }
    }
    /// <summary>
    ///  点击显示/隐藏排队时间列表
    /// </summary>
  
    void ShowSliderPanel(int tag = 0)
    {

        int length = Game.DockMgr.WarShipFormation.Count;
        queueTimeCpanel.battlePanel[length].GetComponent<BattlePanelUI>().SetShowInfo();
        
        // tag - 1 converts the one-based tag into the button index. If the button is mid-tween and
        // not at a rest y, the lookup returns 0.
        float roYPostion = BattleListByWidth(BattleWindowPostion(tag - 1));

        float posX = 232;
        bool isFirst = false;
        //判断是否为打开面板住沙盘，还是打开沙盘自动打开面板       
        bool bOpen = QueueTimeUI.Instance.queueTimeBattle.flag == 1;
        if (tag == 1)
        {
            var pos = BattleButtonUIList[0].gameObject.transform.localPosition;
            // The panel may open only when the button's local x is exactly -10 or bOpen is true.
            // Otherwise every panel is closed and, unless bOpen, every button is snapped back.
            if (pos.x == -10 || bOpen)
                isFirst = true;
            if (isFirst)
            {
                //当打开沙盘状态为打开面板为上一次状态（打开面板状态为第一次时），初始化按钮的位置
                if (!bOpen)
                {
                    // All buttons snap back first. Then this one tweens over 0.1s from its rest
                    // point (20, -35, 0) to (-39, -35, 90).
                    AllResetBtPostion();
                    var exclaimActi = TweenPosition.Begin(BattleButtonUIList[0].gameObject, 0.1f, Vector3.zero);
                    exclaimActi.from = new Vector3(20, -35, 0);
                    exclaimActi.to = new Vector3(-39, -35, 90);
                    exclaimActi.style = UITweener.Style.Once;
                }
                // A set flag means this panel is already open, so the click closes everything
                // instead.
                if (!QueueTimeUI.Instance.isClick1)
                {
                    // The reset must come before the activation. AllResetPostion hides panels and
                    // clears all six flags, and it would otherwise hide the panel that is about to
                    // open.
                    AllResetPostion();
                    if (!queueTimeCpanel.battlePanel[tag - 1 ].gameObject.activeSelf)
                    {
                        queueTimeCpanel.battlePanel[tag - 1].gameObject.SetActive(true);
                    }
                    
                    BattleButtonUIList[0].IsClickIcon.SetActive(true);
                    TweenPosition tPos = queueTimeCpanel.battlePanel[tag - 1].GetComponentInChildren<TweenPosition>();
                    //先初始化位置，位置在背景最上方
                    queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = new Vector3(600, roYPostion, 0);
                    //背景移动到选中项
                    var clickPostion = queueTimeCpanel.battlePanel[tag - 1].gameObject.transform;
                    queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.position = new Vector3(clickPostion.position.x, BattleButtonUIList[0].transform.position.y, 0);
                    var tPosTo = clickPostion.localPosition;
                    tPos.from = new Vector3(tPosTo.x, tPosTo.y, 0);
                    tPos.to = new Vector3(posX, tPosTo.y, 0);
                    tPos.duration = 0.2f;
                    tPos.style = UITweener.Style.Once;
                    // Only tag 1 registers a finish callback. NGUI calls SendGuide by name on this
                    // object once the 0.2s slide ends. Tags 2-6 call SelectPanel instead.
                    tPos.callWhenFinished = "SendGuide";
                    tPos.eventReceiver = gameObject;
                    //弹出背景
                    QueueTimeUI.Instance.isClick1 = true;

                    // The list freezes while the panel is out. AllResetPostion turns dragging back
                    // on.
                    SetDargScroll(true);
                }
                else
                {
                    AllResetPostion();
                }

            }
            else
            {
                AllResetPostion();
                //当打开沙盘状态为打开面板为上一次状态（打开面板状态为第一次时），初始化按钮的位置
                if (!bOpen)
                {
                    AllResetBtPostion();
                }
            }
        }

        // Same flow as tag 1, for button and panel index 1. The rest y is -50 in the opening tween
        // but -115 in ResetBtPostion. The flag is set before the tween is configured, which has no
        // effect on the result.
        if (tag == 2)
        {
           
            var pos = BattleButtonUIList[1].gameObject.transform.localPosition;

            if (pos.x == -10 || bOpen)
            {
                isFirst = true;
            }
            if (isFirst)
            {
                //当打开沙盘状态为打开面板为上一次状态（打开面板状态为第一次时），初始化按钮的位置
                if (!bOpen)
                {
                    AllResetBtPostion();
                    var exclaimActi = TweenPosition.Begin(BattleButtonUIList[1].gameObject, 0.1f, Vector3.zero);
                    exclaimActi.from = new Vector3(20, -50, 0);
                    exclaimActi.to = new Vector3(-39, -50, 90);
                    exclaimActi.style = UITweener.Style.Once;
                }

                if (!QueueTimeUI.Instance.isClick2)
                {
                    AllResetPostion();
                    if (!queueTimeCpanel.battlePanel[1].gameObject.activeSelf)
                    {
                        queueTimeCpanel.battlePanel[1].gameObject.SetActive(true);
                    }
                    BattleButtonUIList[1].IsClickIcon.SetActive(true);
                    QueueTimeUI.Instance.isClick2 = true;
                    TweenPosition tPos = queueTimeCpanel.battlePanel[1].GetComponentInChildren<TweenPosition>();
                    queueTimeCpanel.battlePanel[1].gameObject.transform.localPosition = new Vector3(600, roYPostion, 0);
                    var clickPostion = queueTimeCpanel.battlePanel[1].gameObject.transform;
                    queueTimeCpanel.battlePanel[1].gameObject.transform.position = new Vector3(clickPostion.position.x, BattleButtonUIList[1].transform.position.y, 0);
                    var tPosTo = clickPostion.localPosition;
                    tPos.from = new Vector3(tPosTo.x, tPosTo.y, 0);
                    tPos.to = new Vector3(posX, tPosTo.y, 0);
                    tPos.duration = 0.2f;
                    tPos.style = UITweener.Style.Once;
                    CitySetPlanelRenderer.Instance.SelectPanel(tag);
                    SetDargScroll(true);
                }
                else
                {
                    AllResetPostion();

                }
            }
            else
            {
                AllResetPostion();
                //当打开沙盘状态为打开面板为上一次状态（打开面板状态为第一次时），初始化按钮的位置
                if (!bOpen)
                {
                    AllResetBtPostion();
                }
            }
           
        }

        // Same flow as tag 2, for button and panel index 2, with the button tweening at y -131.
        if (tag == 3)
        {
            
            var pos = BattleButtonUIList[2].gameObject.transform.localPosition;

            if (pos.x == -10 || bOpen)
            {
                isFirst = true;
            }

            if (isFirst)
            {
                //当打开沙盘状态为打开面板为上一次状态（打开面板状态为第一次时），初始化按钮的位置
                if (!bOpen)
                {
                    AllResetBtPostion();
                    var exclaimActi = TweenPosition.Begin(BattleButtonUIList[2].gameObject, 0.1f, Vector3.zero);
                    exclaimActi.from = new Vector3(20, -131, 0);
                    exclaimActi.to = new Vector3(-39, -131, 90);
                    exclaimActi.style = UITweener.Style.Once;
                }

                if (!QueueTimeUI.Instance.isClick3)
                {
                    AllResetPostion();
                    if (!queueTimeCpanel.battlePanel[2].gameObject.activeSelf)
                    {
                        queueTimeCpanel.battlePanel[2].gameObject.SetActive(true);
                    }
                    BattleButtonUIList[2].IsClickIcon.SetActive(true);
                    TweenPosition tPos = queueTimeCpanel.battlePanel[2].GetComponentInChildren<TweenPosition>();
                    queueTimeCpanel.battlePanel[2].gameObject.transform.localPosition = new Vector3(600, roYPostion, 0);
                    var clickPostion = queueTimeCpanel.battlePanel[2].gameObject.transform;
                    queueTimeCpanel.battlePanel[2].gameObject.transform.position = new Vector3(clickPostion.position.x, BattleButtonUIList[2].transform.position.y, 0);
                    var tPosTo = clickPostion.localPosition;
                    tPos.from = new Vector3(tPosTo.x, tPosTo.y, 0);
                    tPos.to = new Vector3(posX, tPosTo.y, 0);
                    tPos.duration = 0.2f;
                    tPos.style = UITweener.Style.Once;
                    QueueTimeUI.Instance.isClick3 = true;
                    CitySetPlanelRenderer.Instance.SelectPanel(tag);
                    SetDargScroll(true);
                }
                else
                {
                    AllResetPostion();

                }
            }
            else
            {
                AllResetPostion();
                //当打开沙盘状态为打开面板为上一次状态（打开面板状态为第一次时），初始化按钮的位置
                if (!bOpen)
                {
                    AllResetBtPostion();
                }
            }
            
        }

        // Same flow, for index 3, with the button tweening at y -212.
        if (tag == 4)
        {
            var pos = BattleButtonUIList[3].gameObject.transform.localPosition;

            if (pos.x == -10 || bOpen)
                isFirst = true;
            if (isFirst)
            {
                //当打开沙盘状态为打开面板为上一次状态（打开面板状态为第一次时），初始化按钮的位置
                if (!bOpen)
                {
                    AllResetBtPostion();
                    var exclaimActi = TweenPosition.Begin(BattleButtonUIList[3].gameObject, 0.1f, Vector3.zero);
                    exclaimActi.from = new Vector3(20, -212, 0);
                    exclaimActi.to = new Vector3(-39 , -212, 90);
                    exclaimActi.style = UITweener.Style.Once;
                }

                if (!QueueTimeUI.Instance.isClick4)
                {
                    AllResetPostion();
                    if (!queueTimeCpanel.battlePanel[3].gameObject.activeSelf)
                    {
                        queueTimeCpanel.battlePanel[3].gameObject.SetActive(true);
                    }
                    BattleButtonUIList[3].IsClickIcon.SetActive(true);
                    TweenPosition tPos = queueTimeCpanel.battlePanel[3].GetComponentInChildren<TweenPosition>();
                    queueTimeCpanel.battlePanel[3].gameObject.transform.localPosition = new Vector3(600, roYPostion, 0);
                    var clickPostion = queueTimeCpanel.battlePanel[3].gameObject.transform;
                    queueTimeCpanel.battlePanel[3].gameObject.transform.position = new Vector3(clickPostion.position.x, BattleButtonUIList[3].transform.position.y, 0);
                    var tPosTo = clickPostion.localPosition;
                    tPos.from = new Vector3(tPosTo.x, tPosTo.y, 0);
                    tPos.to = new Vector3(posX, tPosTo.y, 0);
                    tPos.duration = 0.2f;
                    tPos.style = UITweener.Style.Once;
                    QueueTimeUI.Instance.isClick4 = true;
                    CitySetPlanelRenderer.Instance.SelectPanel(tag);
                    SetDargScroll(true);
                }
                else
                {
                    AllResetPostion();

                }
            }
            else 
            {
                AllResetPostion();
                //当打开沙盘状态为打开面板为上一次状态（打开面板状态为第一次时），初始化按钮的位置
                if (!bOpen)
                {
                    AllResetBtPostion();
                }
            }
        }

        // Same flow, for index 4, with the button tweening at y -293.
        if (tag == 5)
        {
            
            var pos = BattleButtonUIList[4].gameObject.transform.localPosition;

            if (pos.x == -10 || bOpen)
                isFirst = true;

            if (isFirst)
            {
                //当打开沙盘状态为打开面板为上一次状态（打开面板状态为第一次时），初始化按钮的位置
                if (!bOpen)
                {
                    AllResetBtPostion();
                    var exclaimActi = TweenPosition.Begin(BattleButtonUIList[4].gameObject, 0.1f, Vector3.zero);
                    exclaimActi.from = new Vector3(20, -293, 0);
                    exclaimActi.to = new Vector3(-39, -293, 90);
                    exclaimActi.style = UITweener.Style.Once;
                }
                if (!QueueTimeUI.Instance.isClick5)
                {
                    AllResetPostion();
                    if (!queueTimeCpanel.battlePanel[4].gameObject.activeSelf)
                    {
                        queueTimeCpanel.battlePanel[4].gameObject.SetActive(true);
                    }
                    BattleButtonUIList[4].IsClickIcon.SetActive(true);
                    TweenPosition tPos = queueTimeCpanel.battlePanel[4].GetComponentInChildren<TweenPosition>();
                    queueTimeCpanel.battlePanel[4].gameObject.transform.localPosition = new Vector3(600, roYPostion, 0);
                    var clickPostion = queueTimeCpanel.battlePanel[4].gameObject.transform;
                    queueTimeCpanel.battlePanel[4].gameObject.transform.position = new Vector3(clickPostion.position.x, BattleButtonUIList[4].transform.position.y, 0);
                    var tPosTo = clickPostion.localPosition;
                    tPos.from = new Vector3(tPosTo.x, tPosTo.y, 0);
                    tPos.to = new Vector3(posX, tPosTo.y, 0);
                    tPos.duration = 0.2f;
                    tPos.style = UITweener.Style.Once;
                    QueueTimeUI.Instance.isClick5 = true;
                    CitySetPlanelRenderer.Instance.SelectPanel(tag);
                    SetDargScroll(true);
                }
                else
                {
                    AllResetPostion();

                }
            }
            else 
            {
                AllResetPostion();
                //当打开沙盘状态为打开面板为上一次状态（打开面板状态为第一次时），初始化按钮的位置
                if (!bOpen)
                {
                    AllResetBtPostion();
                }
            }
        }

        // Same flow, for index 5, with the button tweening at y -374. In the closing branch,
        // buttons are reset before panels, the reverse of the other tags.
        if (tag == 6)
        {
            
             var pos = BattleButtonUIList[5].gameObject.transform.localPosition;

            if (pos.x == -10 || bOpen)
                isFirst = true;

            if (isFirst)
            {
                //当打开沙盘状态为打开面板为上一次状态（打开面板状态为第一次时），初始化按钮的位置
                if (!bOpen)
                {
                    AllResetBtPostion();
                    var exclaimActi = TweenPosition.Begin(BattleButtonUIList[5].gameObject, 0.1f, Vector3.zero);
                    exclaimActi.from = new Vector3(20, -374, 0);
                    exclaimActi.to = new Vector3(-39, -374, 90);
                    exclaimActi.style = UITweener.Style.Once;
                }
                if (!QueueTimeUI.Instance.isClick6)
                {
                    AllResetPostion();
                    if (!queueTimeCpanel.battlePanel[5].gameObject.activeSelf)
                    {
                        queueTimeCpanel.battlePanel[5].gameObject.SetActive(true);
                    }
                    BattleButtonUIList[5].IsClickIcon.SetActive(true);
                    TweenPosition tPos = queueTimeCpanel.battlePanel[5].GetComponentInChildren<TweenPosition>();
                    queueTimeCpanel.battlePanel[5].gameObject.transform.localPosition = new Vector3(600, roYPostion, 0);
                    var clickPostion = queueTimeCpanel.battlePanel[5].gameObject.transform;
                    queueTimeCpanel.battlePanel[5].gameObject.transform.position = new Vector3(clickPostion.position.x, BattleButtonUIList[5].transform.position.y, 0);
                    var tPosTo = clickPostion.localPosition;
                    tPos.from = new Vector3(tPosTo.x, tPosTo.y, 0);
                    tPos.to = new Vector3(posX, tPosTo.y, 0);
                    tPos.duration = 0.2f;
                    tPos.style = UITweener.Style.Once;
                    QueueTimeUI.Instance.isClick6 = true;
                    CitySetPlanelRenderer.Instance.SelectPanel(tag);
                    SetDargScroll(true);
                }
                else
                {
                    AllResetPostion();
                }
                    
            }
            else 
            {
                //当打开沙盘状态为打开面板为上一次状态（打开面板状态为第一次时），初始化按钮的位置
                if (!bOpen)
                {
                    AllResetBtPostion();
                }
                AllResetPostion();
            }
        }
    }

    /// <summary>
    /// Target of the tag 1 tween's callWhenFinished string. NGUI finds it by name, so renaming it
    /// would silently stop the guide call.
    /// </summary>
    void SendGuide()
    {
        Game.C2CGuide();
    }
    /// <summary>
    /// 打开页面时，所有按钮复位
    /// </summary>
    public void AllResetBtPostion()
    {
        for (int i = 1; i <= BattleButtonUIList.Length; i++)
        {
           ResetBtPostion(i);
        }
    }

    /// <summary>
    /// 复位
    /// </summary>
    /// <param name="tag"></param>
    public void ResetPosition(int tag = 0)
    {
        QueueTimeUI.Instance.isClick1 = false;
        QueueTimeUI.Instance.isClick2 = false;
        QueueTimeUI.Instance.isClick3 = false;
        QueueTimeUI.Instance.isClick4 = false;
        QueueTimeUI.Instance.isClick5 = false;
        QueueTimeUI.Instance.isClick6 = false;
        BattleButtonUIList[0].IsClickIcon.SetActive(false);
        BattleButtonUIList[1].IsClickIcon.SetActive(false);
        BattleButtonUIList[2].IsClickIcon.SetActive(false);
        BattleButtonUIList[3].IsClickIcon.SetActive(false);
        BattleButtonUIList[4].IsClickIcon.SetActive(false);
        BattleButtonUIList[5].IsClickIcon.SetActive(false);
        // With the default tag 0, this reads button index -1.
        float roYPostion = BattleListByWidth(BattleWindowPostion(tag - 1));
      
        if (tag == 1)
        {
            var exclaimActi = TweenPosition.Begin(queueTimeCpanel.battlePanel[tag - 1].gameObject, 0.5f, Vector3.zero);
            exclaimActi.from = new Vector3(0, roYPostion, 0);
            exclaimActi.to = new Vector3(600, roYPostion, 0);
            exclaimActi.style = UITweener.Style.Once;
            queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = exclaimActi.to;

            // Each call hides every panel except its own. A loop over all tags therefore leaves
            // only the panel of the last tag in the loop possibly active.
            for (var i = 0; i < queueTimeCpanel.battlePanel.Length; i++)
            {
                if( i == tag - 1)
                {
                    continue;
                }
                queueTimeCpanel.battlePanel[i].gameObject.SetActive(false);
            }
        }
        if (tag == 2)
        {

            var exclaimActi = TweenPosition.Begin(queueTimeCpanel.battlePanel[tag - 1].gameObject, 0.5f, Vector3.zero);
            exclaimActi.from = new Vector3(0, roYPostion, 0);
            exclaimActi.to = new Vector3(600, roYPostion, 0);
            exclaimActi.style = UITweener.Style.Once;
            queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = exclaimActi.to;

            for (var i = 0; i < queueTimeCpanel.battlePanel.Length; i++)
            {
                if (i == tag - 1)
                {
                    continue;
                }
                queueTimeCpanel.battlePanel[i].gameObject.SetActive(false);
            }
      
        }
        if (tag == 3)
        {
        

            var exclaimActi = TweenPosition.Begin(queueTimeCpanel.battlePanel[tag - 1].gameObject, 0.5f, Vector3.zero);
            exclaimActi.from = new Vector3(0, roYPostion, 0);
            exclaimActi.to = new Vector3(600, roYPostion, 0);
            exclaimActi.style = UITweener.Style.Once;
            queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = exclaimActi.to;

            for (var i = 0; i < queueTimeCpanel.battlePanel.Length; i++)
            {
                if (i == tag - 1)
                {
                    continue;
                }
                queueTimeCpanel.battlePanel[i].gameObject.SetActive(false);
            }
        }

        if (tag == 4)
        {
        

            var exclaimActi = TweenPosition.Begin(queueTimeCpanel.battlePanel[tag - 1].gameObject, 0.5f, Vector3.zero);
            exclaimActi.from = new Vector3(0, roYPostion, 0);
            exclaimActi.to = new Vector3(600, roYPostion, 0);
            exclaimActi.style = UITweener.Style.Once;
            queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = exclaimActi.to;

            for (var i = 0; i < queueTimeCpanel.battlePanel.Length; i++)
            {
                if (i == tag - 1)
                {
                    continue;
                }
                queueTimeCpanel.battlePanel[i].gameObject.SetActive(false);
            }
        }

        if (tag == 5)
        {
       

            var exclaimActi = TweenPosition.Begin(queueTimeCpanel.battlePanel[tag - 1].gameObject, 0.5f, Vector3.zero);
            exclaimActi.from = new Vector3(0, roYPostion, 0);
            exclaimActi.to = new Vector3(600, roYPostion, 0);
            exclaimActi.style = UITweener.Style.Once;
            queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = exclaimActi.to;

            for (var i = 0; i < queueTimeCpanel.battlePanel.Length; i++)
            {
                if (i == tag - 1)
                {
                    continue;
                }
                queueTimeCpanel.battlePanel[i].gameObject.SetActive(false);
            }
        }

        if (tag == 6)
        {
            var exclaimActi = TweenPosition.Begin(queueTimeCpanel.battlePanel[tag - 1].gameObject, 0.5f, Vector3.zero);
            exclaimActi.from = new Vector3(0, roYPostion, 0);
            exclaimActi.to = new Vector3(600, roYPostion, 0);
            exclaimActi.style = UITweener.Style.Once;
            queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = exclaimActi.to;

            for (var i = 0; i < queueTimeCpanel.battlePanel.Length; i++)
            {
                if (i == tag - 1)
                {
                    continue;
                }
                queueTimeCpanel.battlePanel[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 点击背景关闭时所有按钮先退出
    /// </summary>
    public void AllResetPostion()
    {
        for (int i = 1; i <= queueTimeCpanel.battlePanel.Length; i++)
        {
            ResetPosition(i);
        }
        SetDargScroll();
    }

    /// <summary>
    /// 获得当前按钮的位置
    /// </summary>
    float BattleWindowPostion(int Index)
    {
        
        float roYPosition=0;
        roYPosition = BattleButtonUIList[Index].transform.localPosition.y;
        return roYPosition;
    }
    /// <summary>
    /// 对应背景Y轴位置
    /// </summary>
    float BattleListByWidth(float y)
    {
        float roYPostion=0;
        switch ((int)y)
        {
            case -415:
                roYPostion = 0;
                break;
            case -355:
                roYPostion = -57;
                break;
            case -275:
                roYPostion = 22;
                break;
            case -195:
                roYPostion = 103;
                break;
            case -115:
                roYPostion = 184;
                break;
            case -35:
                roYPostion = 263;
                break;
            default:
                break;
        }
        return roYPostion;
    }

    /// <summary>
    /// 退出时策略按钮复位
    /// </summary>
    void ResetBtPostion(int tag)
    {
        if (tag == 1)
        {
            var exclaimActi = TweenPosition.Begin(BattleButtonUIList[0].gameObject, 0.1f, Vector3.zero);
            // Tags 1-3 start their tween with z 90, matching the z the opening tween gives the
            // button. Tags 4-6 start with z 0.
            exclaimActi.from = new Vector3(BattleButtonUIList[0].gameObject.transform.localPosition.x, BattleButtonUIList[0].gameObject.transform.localPosition.y, 90);
            exclaimActi.to = new Vector3(20, -35, 0);
            BattleButtonUIList[0].gameObject.transform.localPosition = exclaimActi.to;
        }
        if (tag == 2)
        {
            var exclaimActi = TweenPosition.Begin(BattleButtonUIList[1].gameObject, 0.1f, Vector3.zero);
            exclaimActi.from = new Vector3(BattleButtonUIList[1].gameObject.transform.localPosition.x, BattleButtonUIList[1].gameObject.transform.localPosition.y, 90);
            exclaimActi.to = new Vector3(20, -115, 0);
            // Only tags 2 and 3 lengthen the tween to 0.2s. The others keep the 0.1s passed to
            // Begin.
            exclaimActi.duration = 0.2f;
            exclaimActi.style = UITweener.Style.Once;
            BattleButtonUIList[1].gameObject.transform.localPosition = exclaimActi.to;
        }
        if (tag == 3)
        {
            var exclaimActi = TweenPosition.Begin(BattleButtonUIList[2].gameObject, 0.1f, Vector3.zero);
            exclaimActi.from = new Vector3(BattleButtonUIList[2].gameObject.transform.localPosition.x, BattleButtonUIList[2].gameObject.transform.localPosition.y, 90);
            exclaimActi.to = new Vector3(20, -195, 0);
            exclaimActi.duration = 0.2f;
            exclaimActi.style = UITweener.Style.Once;
            BattleButtonUIList[2].gameObject.transform.localPosition = exclaimActi.to;
        }
        if (tag == 4)
        {
            var exclaimActi = TweenPosition.Begin(BattleButtonUIList[3].gameObject, 0.1f, Vector3.zero);
            exclaimActi.from = new Vector3(BattleButtonUIList[3].gameObject.transform.localPosition.x, BattleButtonUIList[3].gameObject.transform.localPosition.y, 0);
            exclaimActi.to = new Vector3(20, -275, 0);
            exclaimActi.style = UITweener.Style.Once;
            BattleButtonUIList[3].gameObject.transform.localPosition = exclaimActi.to;
        }
        if (tag == 5)
        {
            var exclaimActi = TweenPosition.Begin(BattleButtonUIList[4].gameObject, 0.1f, Vector3.zero);
            exclaimActi.from = new Vector3(BattleButtonUIList[4].gameObject.transform.localPosition.x, BattleButtonUIList[4].gameObject.transform.localPosition.y, 0);
            exclaimActi.to = new Vector3(20, -355, 0);
            exclaimActi.style = UITweener.Style.Once;
            BattleButtonUIList[4].gameObject.transform.localPosition = exclaimActi.to;
        }
        if (tag == 6)
        {
            var exclaimActi = TweenPosition.Begin(BattleButtonUIList[5].gameObject, 0.1f, Vector3.zero);
            exclaimActi.from = new Vector3(BattleButtonUIList[5].gameObject.transform.localPosition.x, BattleButtonUIList[5].gameObject.transform.localPosition.y, 0);
            exclaimActi.to = new Vector3(20, -415, 0);
            exclaimActi.style = UITweener.Style.Once;
            BattleButtonUIList[5].gameObject.transform.localPosition = exclaimActi.to;
        }
    }
}
