/*
 * Runs one step of a tutorial guide, driven by a table row. The row's DetailType decides what the
 * step looks for: a named UI object, a city building, a pirate unit, or a timed queue. For a UI
 * object, the target is moved under a temporary high-depth UIPanel, the finger follows it, and a
 * click handler restores it and either ends the guide or re-enters InitGuideFinger. For a
 * building, the city background tweens to it, the finger tracks it each frame through the city and
 * UI cameras, and a click on the building finishes the step. The current row, target and gate
 * flags are shared across all these methods, and many failure paths record the guide as done
 * through FreshmanGuideMgr.AddGuide or skip it and destroy this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Logic;

public class GuideFinger : MonoBehaviour
{
    /// <summary>
    /// Its BoxCollider is switched by Moveback: enabled for UI-object steps (setbox true) and
    /// disabled for building steps (setbox false).
    /// </summary>
    public GameObject Back;
    /// <summary>
    /// Has two positioning modes: it follows a UI transform through _TargetTrans with the same
    /// camera, or it is placed by hand in UpdateFingerPosition for buildings, where _TargetTrans is
    /// null.
    /// </summary>
    public UpdatePosScaleByUITarget Finger;
    /// <summary>
    /// Moveback sets its UITexture size to the row's Xscale and Yscale times 100, and hides it when
    /// either value is 0 or -1.
    /// </summary>
    public GameObject Toushi;
    public GameObject LandAnimation;
    /// <summary>
    /// Active only while the row's Param_1 is exactly "QuestWidget"; Awake starts it hidden.
    /// </summary>
    public GameObject QuestEffect;

    /// <summary>
    /// ShowEffect keeps at most one entry active, chosen by index; QueueFinish forces index 0.
    /// </summary>
    public GameObject[] Effect;

    /// <summary>
    /// The current guide detail row, set only by InitGuideFinger with a non-null row. Nearly every
    /// other method reads it, so they assume a row has already been given.
    /// </summary>
    ExlRow thisline;   

    /// <summary>
    /// Created by MoveTarget as a child of the target's original parent, and destroyed by OnClick
    /// after the target is moved back out of it.
    /// </summary>
    UIPanel Tempanel;

    //开始的类型寻找按钮    
    GameObject target;

    /// <summary>
    /// Set just before MoveTarget; OnClick only moves the target back when this is non-null.
    /// </summary>
    GameObject TargetParent;

    /// <summary>
    /// Holds the target's own localPosition from before it moved under the temporary panel; OnClick
    /// restores it.
    /// </summary>
    Vector3 targetParentLocalPosition;

    /// <summary>
    /// The UIEventProcess most recently added by AddEvent or AddEvent2; the click handlers
    /// unsubscribe from it and destroy it.
    /// </summary>
    UIEventProcess ep;

    /// <summary>
    /// IfClickDown and ifInit act as a gate: InitGuideFinger2 handles a row only when IfClickDown
    /// is true and ifInit is false, then closes the gate by flipping both.
    /// </summary>
    bool IfClickDown;

    bool ifInit;

    /// <summary>
    /// Building number parsed from the target's name in FindInWorld. OnClick2 removes it again from
    /// CityMainBackgroupMgr's click list.
    /// </summary>
    int id;

    /// <summary>
    /// Timeid and TimeType come from Param_2 in DetailType 6 and are reset to 0 at the end of
    /// OnClick.
    /// </summary>
    int Timeid;

    int TimeType;

    /// <summary>
    /// The GameObject named "UICamera", found once in Awake; its UIGuideMgr component is read
    /// wherever this code needs the guide manager, and those branches are skipped when it is null.
    /// </summary>
    GameObject camera;

    /// <summary>
    /// While true, Update reprojects the finger onto the building target each frame. MoveFinish
    /// sets it; InitGuideFinger and OnClick2 clear it.
    /// </summary>
    bool IfUpdateFingerPosition;

    CityBuildingText tt;

    TweenPosition CityTP;

    /// <summary>
    /// Holds the single MoveFinish delegate, so the same instance can be registered on CityTP and
    /// later removed from it.
    /// </summary>
    List<EventDelegate> tweenEvtList;

    /// <summary>
    /// Copy of id taken in FindInWorld, so MoveFinish can repeat the special handling of building 8
    /// after the tween.
    /// </summary>
    int SetBoxId;

    Camera CityCamera;

    Camera UiCamera;

    /// <summary>
    /// Last UI-space position computed for a building target. The finger is activated only when a
    /// frame's projection equals this stored value.
    /// </summary>
    Vector3 uiWorldPos = new Vector3(0f, 0f, 0f);

    Color Normal = new Color(1f, 1f, 1f, 0.29411766f);
    Color Transparent = new Color(1f, 1f, 1f, 0.039215688f);

    void Awake()
    {
        // Starts with IfClickDown true and ifInit false, so the first InitGuideFinger call passes
        // the gate.
        LandAnimation.SetActive(false);
        IfUpdateFingerPosition = false;
        IfClickDown = true;
        ifInit = false;
        camera = GameObject.Find("UICamera");
        QuestEffect.SetActive(false);
    }

    void Update()
    {
        UpdateFingerPosition();
    }

    void OnDestroy()
    {
        // JudgeQueueTime may have subscribed both handlers. Removing them here stops events from
        // reaching a destroyed finger, and removing a handler that was never added does nothing.
        Singleton<Game>.Instance.QueueTimeUpdate -= OnS2CQueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueFinish;
    }

    // 飞行动画
    public void ShowLandAnimation()
    {
        LandAnimation.SetActive(true);
    }

    //显示指示光标
    public void InitGuideFinger(ExlRow line)
    {
       
        // Tracking is stopped and the land animation hidden before the null check, so even a null
        // row leaves the finger idle and keeps the previous row.
        LandAnimation.SetActive(false);
        IfUpdateFingerPosition = false;
        if (line == null)
        {
            return;
        }
        thisline = line;

        InitGuideFinger2();
    }

    void InitGuideFinger2()
    {      
      
        // For these six row IDs the gate is forced open, so the row is handled even if an earlier
        // step left ifInit true.
        if ((int)thisline.GetRowField(ExlField_GuideDetail.ID) == 26 || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 42
            || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 37 || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 121
            || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 77 || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 161)
        {
            GameDebug.Log("进行了特殊处理！", "MyDebug=");
            IfClickDown = true;
            ifInit = false;
        }

        // When the gate is closed the row is not handled; the else branch only reopens the gate so
        // the next call goes through.
        if (IfClickDown && !ifInit)
        {
            if ((int)thisline.GetRowField(ExlField_GuideDetail.Block) == 1)
            {
               
            }

            // Types 2, 3, 5 and 7 only point at the object named in Param_1; case 2 falls through
            // to case 3. Any value not listed goes to the building search in default.
            int type = (int)thisline.GetRowField(ExlField_GuideDetail.DetailType);

            switch (type)
            {
                case 2:

                case 3:
                    FindTarget(thisline);
                    break;
                case 4:
                    string st = thisline.GetRowField(ExlField_GuideDetail.Param_1).ToString();
                    // Only the piece after the first 'n' is parsed, as an item id. With fewer than
                    // two pieces the item check is skipped and the finger goes straight to the
                    // target.
                    string[] ss = st.Split(new char[] { 'n' });

                    if (ss.Length >= 2)
                    {
                        int id = int.Parse(ss[1]);
                        // If the item is owned and an instance of the speed-up window exists, that
                        // window is given the item id. Otherwise the guide ends, and the return
                        // leaves the gate flags unchanged.
                        if (Game.ItemsMgr.ItemOwnCount(id) > 0)
                        {
                            GameObject uestObj = GameObject.Find("QueueTimeSpeedUp(Clone)");
                            if (uestObj != null)
                            {
                                QueueTimeSpeedUp uestTime = uestObj.GetComponent<QueueTimeSpeedUp>();
                                uestTime.ItemGuidInterface(id);
                            }
                        }
                        else
                        {
                            Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
                            GUIDebugger.AddDebugString("道具不足！");
                            return;
                        }
                    }
                    FindTarget(thisline);
                    break;
                case 5:

                    FindTarget(thisline);
                    break;
                case 6:
                    // Param_2 must hold two comma-separated integers. For example "7,3" gives
                    // Timeid 7 and TimeType 3; a single value makes strr[1] throw.
                    string rstr = thisline.GetRowField(ExlField_GuideDetail.Param_2).ToString();
                    string[] strr = rstr.Split(new char[] { ',' });
                    Timeid = int.Parse(strr[0]);
                    TimeType = int.Parse(strr[1]);

                    bool JudgeType = false;
                    GameDebug.Log("有 " + Game.QueTimeMgr.QueueTimeList.Count + " 个时间队列", "MyDebug=");
                    // Only the first queue whose type equals Timeid is handled, by JudgeQueueTime.
                    // If none matches, the guide named in the row's Guide column is ended.
                    foreach (net_pb.PBQueueTimeInfo item in Game.QueTimeMgr.QueueTimeList)
                    {
                        GameDebug.Log("真正有的类型是：" + item.type, "MyDebug=");
                        if (item.type == Timeid)
                        {
                            JudgeType = true;
                            JudgeQueueTime();
                            break;
                        }
                    }
                    if (!JudgeType)
                    {
                        GameDebug.Log("表里的类型是：" + Timeid, "MyDebug=");
                        Game.FreshmanGuideMgr.EndGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide));
                    }
                    break;
                case 7:
                    FindTarget(thisline);
                    break;
                case 11:

                    // Fills the UIInput of the object named "Input" with Param_2 before pointing
                    // at the Param_1 target.
                    GameObject inp = GameObject.Find("Input");
                    if (inp != null)
                    {
                        inp.GetComponent<UIInput>().value = thisline.GetRowField(ExlField_GuideDetail.Param_2).ToString();
                    }
                    FindTarget(thisline);
                    break;
                case 12:
                    FindPirate(thisline);
                    break;
                default:
                    // Before searching for a building this returns to the city scene. A Param_2 of
                    // -1 means the target is found by the name in Param_1; any other value is
                    // matched against building types.
                    AjustQuest.Instance.CloseQuestFinger();
                    ChangSecne();
                    if (int.Parse(thisline.GetRowField(ExlField_GuideDetail.Param_2).ToString()) != -1)
                    {
                        target = null;
                        foreach (CityBuildingMgr one in CityMainManager.Instance.BuildingList.Values)
                        {
                            // The comparison is between strings, so Param_2 must be written
                            // exactly as the type's ToString output.
                            if (one.BuildingInfo.type.ToString() == thisline.GetRowField(ExlField_GuideDetail.Param_2).ToString())
                            {
                                target = one.gameObject;
                                FindInWorld();
                                break;
                            }
                        }
                        // target is cleared before the loop, so this null check notices when no
                        // building matched.
                        if (target == null)
                        {
                            Skip();
                        }
                    }
                    else
                    {
                        target = GameObject.Find(thisline.GetRowField(ExlField_GuideDetail.Param_1).ToString());
                        FindInWorld();
                    }



                    break;
            }
            // Closes the gate after any case finishes; OnClick or OnClick2 decide when it reopens.
            IfClickDown = false;
            ifInit = true;
        }
        //需要特殊处理
        else
        {
            IfClickDown = true;
            ifInit = false;
            GameDebug.Log("需要特殊处理！" + (int)thisline.GetRowField(ExlField_GuideDetail.ID), "MyDebug=");
        }

    }

    /// <summary>
    /// Each queue update reruns JudgeQueueTime, which can end the step, advance the guide, or point
    /// the finger again.
    /// </summary>
    void OnS2CQueueTimeUpdate(net_pb.PBQueueTimeInfo ays)
    {

        JudgeQueueTime();
        GUIDebugger.AddDebugString("时间队列更新哦！");
    }

    void JudgeQueueTime()
    {

        // A queue state of 2 ends this step: the guide is recorded as done, the finger closed, and
        // the next guide judged. Later branches react to states 0 and TimeType 3.
        int queState = QueueTimeUI.Instance.QueueTimeStateGuidInterface(Timeid);
      
        if (queState == 2)
        {
            // Reads the guide manager through camera with no null check, unlike other paths.
            UIGuideMgr gm = camera.GetComponent<UIGuideMgr>();
            if (gm.thisline != null)
            {
                Game.FreshmanGuideMgr.AddGuide((int)gm.thisline.GetRowField(ExlField_GuideDetail.Guide));
            }
            gm.CloseFinger();
            gm.thisline = null;
            gm.Box.SetActive(false);
            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
            return;
        }
        //监听时间队列更新消息
        Singleton<Game>.Instance.QueueTimeUpdate -= OnS2CQueueTimeUpdate;
        // Removing before adding keeps exactly one subscription, even though this method runs
        // again on every queue update.
        Singleton<Game>.Instance.QueueTimeUpdate += OnS2CQueueTimeUpdate;
        //监听时间队列结束消息
        Singleton<Game>.Instance.QueueTimeFinish -= QueueFinish;
        Singleton<Game>.Instance.QueueTimeFinish += QueueFinish;

        if (queState == 0)
        {
            // State 0 keeps only the finish listener, then still points at the target.
            Singleton<Game>.Instance.QueueTimeUpdate -= OnS2CQueueTimeUpdate;

        }
        else if (TimeType == 3 && TimeType != queState)
        {
            //屏蔽掉时间更新消息
            Singleton<Game>.Instance.QueueTimeUpdate -= OnS2CQueueTimeUpdate;
            Game.C2CGuide();
            return;
        }
        FindTarget(thisline);
    }

    void QueueFinish(QueueTimeType type)
    {
        GameDebug.Log("时间队列结束了哦！", "MyDebug=");
        GameDebug.Log("目前正在引导:" + UIGuideMgr.Instance.GuideId + " :　" + UIGuideMgr.Instance.GuidetailID, "MyDebug=");
        // Switches on effect 0 and unsubscribes itself, so it runs at most once for each
        // subscription made by JudgeQueueTime.
        ShowEffect(0);
        Singleton<Game>.Instance.QueueTimeFinish -= QueueFinish;
        //强引导
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 23 && UIGuideMgr.Instance.GuidetailID >= 117)
        {
            // Within guide 23 from detail 117 on, only detail 119 combined with a forging queue
            // jumps to detail 121. Every other case in that range returns without ending the
            // guide.
            if (UIGuideMgr.Instance.GuidetailID == 119 && type == QueueTimeType.QUEUE_FORGING)
            {
                UIGuideMgr.Instance.judgeType(23, 121);
            }
            return;
        }
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 4)
        {
            Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
        }
    }

    void FindTarget(ExlRow line)
    {
        string targetName = line.GetRowField(ExlField_GuideDetail.Param_1).ToString();
        // GameObject.Find only returns active objects, so a hidden button counts as not found and
        // takes the null branch below.
        target = GameObject.Find(targetName);


        GUIDebugger.AddDebugString("按钮目标名字是：" + targetName);

        // For four (guide, detail) pairs, a C2SAddNewGuide message is sent before pointing, with
        // -1 and a fixed number.
        if (UIGuideMgr.Instance.GuideId == 3 && UIGuideMgr.Instance.GuidetailID == 18)
        {
            GameSendMsg.C2SAddNewGuide(-1, 22);
        }

        if (UIGuideMgr.Instance.GuideId == 5 && UIGuideMgr.Instance.GuidetailID == 31)
        {
            GameSendMsg.C2SAddNewGuide(-1, 28);
        }

        if (UIGuideMgr.Instance.GuideId == 8 && UIGuideMgr.Instance.GuidetailID == 47)
        {
            GameSendMsg.C2SAddNewGuide(-1, 30);
        }

        if (UIGuideMgr.Instance.GuideId == 11 && UIGuideMgr.Instance.GuidetailID == 65)
        {
            GameSendMsg.C2SAddNewGuide(-1, 32);
        }

        if (targetName == "CVResearchList30009")
        {
            ExlRow cv10009 = ExlDataMgr.CVData.GetRowById(10009);
            if (cv10009 != null)
            {
                int cvPieceId10009 = int.Parse(cv10009.GetRowField(ExlField_CVData.CVPieceID).ToString());
                int cvPieceNum10009 = int.Parse(cv10009.GetRowField(ExlField_CVData.CVPieceNum).ToString());
                if (Game.CVMgr.CVPieceList.ContainsKey(cvPieceId10009) && Game.CVMgr.CVPieceList[cvPieceId10009] >= cvPieceNum10009)
                {
                }
            }
        }

        if (targetName == "-1")
        {
            // A target name of "-1" reopens the gate. If no object is found, the null branch then
            // only destroys this finger instead of recording the guide.
            IfClickDown = true;
            ifInit = false;
        }

        //按钮可能存在按钮时禁用情况
        if (target != null)
        {
            // A disabled UIImageButton or UIButton ends this group of fingers: the guide is
            // recorded as done and this object destroyed at once. Disabled buttons named AutoAdd
            // are exempt from the UIButton check.
            UIImageButton imgButton = target.GetComponent<UIImageButton>();
            //如果发现按钮被禁用则销毁该组手指
            if (imgButton != null && !imgButton.isEnabled)
            {
                if (camera != null)
                {
                    UIGuideMgr gm = camera.GetComponent<UIGuideMgr>();
                    gm.thisline = null;
                    gm.settype(false);
                    gm.Box.SetActive(false);
                    Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide));
                    GUIDebugger.AddDebugString("销毁了Finger");
                    GameObject.DestroyImmediate(this.gameObject);
                }
            }

            UIButton btn = target.GetComponent<UIButton>();
            if (btn != null && target.name != "AutoAdd" && !btn.isEnabled)
            {
                if (camera != null)
                {
                    UIGuideMgr gm = camera.GetComponent<UIGuideMgr>();
                    gm.thisline = null;
                    gm.settype(false);
                    gm.Box.SetActive(false);
                    Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide));
                    GUIDebugger.AddDebugString("销毁了Finger");
                    GameObject.DestroyImmediate(this.gameObject);
                }
            }


            // Without a Finger assigned, nothing is pointed at and no click handler is added.
            if (Finger != null)//只有能在当前界面显示的按钮才能生成目标指示
            {
                // 兵营编队按钮是否有效
                if (target.name == "FormationListBtn1")
                {
                    // The step is skipped when formation 1 (or 2 for the second button) has state
                    // 0, 4 or 5.
                    foreach (net_pb.S2CWarShipFormation one in Game.DockMgr.WarShipFormation)
                    {
                        if (one.formationId == 1)
                        {
                            if (one.state == 0 || one.state == 4 || one.state == 5)
                            {
                                Skip();
                                return;
                            }
                        }
                    }
                }
                if (target.name == "FormationListBtn2")
                {
                    foreach (net_pb.S2CWarShipFormation one in Game.DockMgr.WarShipFormation)
                    {
                        if (one.formationId == 2)
                        {
                            if (one.state == 0 || one.state == 4 || one.state == 5)
                            {
                                Skip();
                                return;
                            }
                        }
                    }
                }
                // 兵营/车间的修复按钮
                if (target.name == "RepairBtn")
                {
                    // RepairBtn is skipped whenever any queue of type 10 is in the list.
                    foreach (net_pb.PBQueueTimeInfo one in Game.QueTimeMgr.QueueTimeList)
                    {
                        if (one.type == 10)
                        {
                            Skip();
                            return;
                        }
                    }
                }

                if (target.name == "QuestBG")
                {
                    // Closes all UI panels when the target is QuestBG.
                    WorldUIMain.Instance.CloseAllUIPanel();
                }

                // Resets the scale first, so a flip from an earlier step does not carry over into
                // the checks below.
                Finger.transform.localScale = Vector3.one;

                if (target.name == "1Btn")
                {
                    // For "1Btn" the finger aims at a new child widget placed at (-37, -24) inside
                    // the button rather than at the button's origin.
                    UIWidget childwidget = NGUITools.AddChild<UIWidget>(target);
                    childwidget.transform.localPosition = new Vector3(-37, -24, 0);
                    Finger._TargetTrans = childwidget.gameObject.transform;
                }
                else
                {
                    Finger._TargetTrans = target.transform;
                }

                Finger._UpdatePosSameCamera = true;
                // Places the finger at once, so the localPosition checks below see the new
                // position rather than the old one.
                Finger.UpdatePosByTargetSameCamera();
                Finger.UpdateCallBackByTarget = CallBack;
                Finger.gameObject.SetActive(true);

                // 兵营增加按钮是否需要显示强引导
                if (target.name == "AutoAdd" && (int)thisline.GetRowField(ExlField_GuideDetail.Guide) == 13 || target.name == "AirOkBtn" && (int)thisline.GetRowField(ExlField_GuideDetail.Guide) == 25)
                {
                    // The condition groups as (AutoAdd with guide 13) or (AirOkBtn with guide 25),
                    // since && binds tighter than ||. If formation 0 is not at home, the guide
                    // ends before the target is moved or hooked.
                    if (!Game.DockMgr.IfAlertFormationAtHome(0))
                    {
                        Game.FreshmanGuideMgr.EndGuide((int)line.GetRowField(ExlField_GuideDetail.Guide));
                        return;
                    }
                }
                //建造筑导按钮向下
                if (target.name == "QuestBG" || (target.name == "CollectBtn" && UIGuideMgr.Instance.GuideId == 5))
                {
                    // Flips the finger vertically for QuestBG, and for CollectBtn in guide 5.
                    Finger.transform.localScale = new Vector3(1, -1, 1);
                }
                //如果在大地图按钮则暂时跳过
                if (target.name == "worldBtn" && UIGuideMgr.Instance.GuideId == 11 && WorldUIMain.Instance.isInWorld)
                {
                    // If the player is already on the world map during guide 11, the guide ends
                    // here.
                    Game.FreshmanGuideMgr.EndGuide((int)line.GetRowField(ExlField_GuideDetail.Guide));
                    return;
                }
                //特定界面下按钮向上
                Vector3 tempTopVector = Finger.gameObject.transform.localPosition;
                // Position decides the orientation: below y -400 flips vertically, otherwise
                // beyond x 240 flips horizontally. For example, a finger at (300, -100) gets scale
                // (-1, 1, 1), replacing any earlier flip.
                if (tempTopVector.y < -400)
                {
                    Finger.transform.localScale = new Vector3(1, -1, 1);
                }//否则指示箭头向右
                else if (Finger.gameObject.transform.localPosition.x > 240)
                {
                    Finger.transform.localScale = new Vector3(-1, 1, 1);
                }

                // Moveback(true) enables Back's collider and hides Box2. The original parent is
                // recorded before MoveTarget, because MoveTarget adds the temporary panel under
                // that parent.
                Moveback(true);
                TargetParent = target.transform.parent.gameObject;
                targetParentLocalPosition = target.transform.localPosition;
                MoveTarget();

                ShowTips();

            }
        }
        else
        {
            if (camera != null)
            {
                // Without camera, no guide manager is reached and only the tips are closed.
                UIGuideMgr gm = camera.GetComponent<UIGuideMgr>();

                if (targetName != "-1")
                {
                    // A real name that was not found records the guide as done, destroys this
                    // object and judges the next guide.
                    gm.thisline = null;
                    gm.settype(false);
                    gm.Box.SetActive(false);
                    Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide));
                    Destroy(this.gameObject);
                    Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
                    GUIDebugger.AddDebugString("没有找到按钮名称：" + targetName);
                    GuideTips.CloseGuideTips();
                }
                else
                {
                    GUIDebugger.AddDebugString("销毁了Finger");
                    GameObject.DestroyImmediate(this.gameObject);
                }
            }
            // Tips are closed on every not-found path, including when camera is null.
            GuideTips.CloseGuideTips();
        }

    }

    void FindPirate(ExlRow line)
    {
        // Asks the pirate manager for a unit using Param_1. When the world map is shown, the land
        // tile at that unit's coordinates has its texture refreshed.
        int sysid = int.Parse(line.GetRowField(ExlField_GuideDetail.Param_1).ToString());
        int level = int.Parse(line.GetRowField(ExlField_GuideDetail.Param_1).ToString());
        WorldUnit PirateUnit = Game.PirateMgr.GetPirateUnitForGuide(sysid, level);

        GUIDebugger.AddDebugString("找到海盗的坐标是：" + PirateUnit.x + " " + PirateUnit.y);

        if (WorldUIMain.Instance.isInWorld)
        {
            WorldLandData data = World.Instance.GetWorldLandData(PirateUnit.x, PirateUnit.y);
            if (data != null)
            {

                if (data.worldLandObj != null)
                {
                    if (WorldUIMain.Instance.isInWorld)
                    {
                        data.worldLandObj.SetTexture(data, null);
                    }
                    
                }
            }
        }

        // A unit at (0, 0) is treated as not found, and the guide ends.
        if (PirateUnit.x == 0 && PirateUnit.y == 0)
        {
            Game.FreshmanGuideMgr.EndGuide((int)line.GetRowField(ExlField_GuideDetail.Guide));
        }
    }

    void FindInWorld()
    {
        GameDebug.Log("找地块", "MyDebug=");
        // With no building found, the guide is recorded as done and the next one judged, without
        // tweening.
        if (target == null)
        {
            GuideTips.CloseGuideTips();
            UIGuideMgr.Instance.thisline = null;
            UIGuideMgr.Instance.settype(false);
            UIGuideMgr.Instance.Box.SetActive(false);
            UIGuideMgr.Instance.Box2.SetActive(false);
            Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide));
            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
            return;
        }
        tweenEvtList = new List<EventDelegate>();
        if ((UIGuideMgr.Instance != null))
        {
            // Box is shown while the camera moves; SetCantScale hides it again when the tween
            // ends.
            UIGuideMgr.Instance.Box.SetActive(true);
        }
        tweenEvtList.Add(new EventDelegate(MoveFinish));
        //开始移动到主城地图
        WorldUIMain.Instance.CloseAllUIPanel();
        // The building's click hook is attached before the tween starts, so OnClick2 fires even if
        // the player taps early.
        AddEvent2();
       
        Finger._UpdatePosSameCamera = false;
        // Clearing _TargetTrans hands positioning to UpdateFingerPosition once MoveFinish turns
        // tracking on.
        Finger._TargetTrans = null;

        string st = target.name;
        string[] ss = st.Split(new char[] { 'g' });
        // ss[1] is the text between the first and second 'g' of the name. A name without 'g', or
        // with non-digits there, throws.
        id = int.Parse(ss[1]);

        SetBoxId = id;

        // Building 8 has its CityBuildingText box turned off here and again in MoveFinish;
        // OnClick2 turns it back on.
        if (id == 8)
        {
            tt = target.GetComponentInChildren<CityBuildingText>();
            if (tt != null)
            {
                tt.SetBox(false);
            }
        }

        CityMainBackgroupMgr.Instance.AddOnClickBuildId(id);
        float time;
        // Returns the background position that brings this building into view, and the tween
        // duration through the out parameter.
        Vector3 pos = CityMainBackgroupMgr.Instance.GetBackgroupLocalPosByBuildingId(id, out time);
        // Reuses the background's TweenPosition if one exists, and adds one only when missing.
        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.gameObject.GetComponent<TweenPosition>();
        }
        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.gameObject.AddComponent<TweenPosition>();
        }
        // SetOnFinished registers the MoveFinish delegate. ResetToBeginning before PlayForward
        // restarts the tween from the current background position, even if it has played before.
        CityTP.SetOnFinished(tweenEvtList[0]);
        CityTP.from = CityMainBackgroupMgr.Instance.gameObject.transform.localPosition;
        CityTP.to = pos;
        CityTP.duration = time;
        CityTP.ResetToBeginning();
        CityTP.PlayForward();
        GameDebug.Log("运行tween" + time, "MyDebug=");
        GameDebug.Log("tween结束是运行列表" + tweenEvtList.Count, "MyDebug=");
    }

    void CallBack()
    {

    }

    void ShowTips()
    {
        // A translated text of "0" or empty means no tips for this row.
        string showtext = ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString());
        if (showtext != "0" && showtext != string.Empty)
        {
            // TextPositionY is cast to float and passed together with the target's world position
            // to place the tips.
            float px = (float)thisline.GetRowField(ExlField_GuideDetail.TextPositionY);
            GuideTips.OpenGuideTips(target.transform.position, px);
            GuideTips.Instance.InitGuideTips(thisline.GetRowField(ExlField_GuideDetail.BodyRes).ToString(), thisline.GetRowField(ExlField_GuideDetail.Title).ToString(), ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString()), false);
        }
        else
        {
            GuideTips.CloseGuideTips();
        }
    }

    void MoveFinish()
    {
        GUIDebugger.AddDebugString("移动到了这个地块调用此方法");

        // Repeats the building 8 handling, because the tween may have changed the building's text
        // state.
        if (SetBoxId == 8)
        {
            tt = target.GetComponentInChildren<CityBuildingText>();
            if (tt != null)
            {
                tt.SetBox(false);
            }
        }
        if (UIGuideMgr.Instance.GuideId == 4 && UIGuideMgr.Instance.GuidetailID == 25)
        {
            GameSendMsg.C2SAddNewGuide(-1, 26);
        }
        SetCantScale();
        // Unregisters MoveFinish, so later tweens of the city background do not rerun it.
        CityTP.RemoveOnFinished(tweenEvtList[0]);

        WorldUIMain.Instance.CloseAllUIPanel();
        //显示手指
        if (AjustQuest.Instance != null && UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId != 1)
        {
            AjustQuest.Instance.ShowGuideFinger(target);
        }
        else
        {
            IfUpdateFingerPosition = true;
            ShowLandAnimation();
        }
        // Moveback(false) disables Back's collider, shows Box2 and hides Box.
        Moveback(false);

    }

    /// <summary>
    /// Hides Box and turns off city camera scaling once the tween ends.
    /// </summary>
    void SetCantScale()
    {
        if (UIGuideMgr.Instance != null)
        {
            UIGuideMgr.Instance.Box.SetActive(false);
        }

        if (CityMainManager.Instance != null)
        {
            CityMainManager.Instance.ScaleCameraView.CanScale = false;
        }
    }

    void UpdateFingerPosition()
    {
        if (IfUpdateFingerPosition)
        {
            if (CityCamera == null)
            {
                CityCamera = GameObject.Find("CityCamera").GetComponent<Camera>();
            }
            if (UiCamera == null)
            {
                UiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
            }
            // Converts the building's world position to screen space with the city camera, then
            // back to world space with the UI camera.
            Vector3 pos = CityCamera.WorldToScreenPoint(target.transform.position);
            Vector3 temppos = UiCamera.ScreenToWorldPoint(pos);
            // The finger is switched on only when a frame's projection equals the one before it.
            // Tracking starts with the finger hidden; the first settled frame reveals it.
            if (uiWorldPos.x == temppos.x && uiWorldPos.y == temppos.y && uiWorldPos.z == temppos.z)
            {
                if (!Finger.gameObject.activeSelf)
                {
                    Finger.gameObject.SetActive(true);
                }
            }
            else
            {
                uiWorldPos = temppos;
            }
            Finger.transform.position = uiWorldPos;
            Vector3 _localPosition;
            Vector3 localtemp = Finger.transform.localPosition;
            // Zeroes the local z, so the finger stays on the UI plane wherever the projection
            // lands in depth.
            _localPosition = new Vector3(localtemp.x, Finger.transform.localPosition.y, 0);
            Finger.transform.localPosition = _localPosition;
        }
    }

    void MoveTarget()
    {
        // The temporary panel is created as a sibling of the target under its original parent. Its
        // depth of 333 draws the target above panels of lower depth.
        Tempanel = NGUITools.AddChild<UIPanel>(TargetParent);
        Tempanel.depth = 333;
        Tempanel.gameObject.name = "APanel";
        target.transform.parent = Tempanel.gameObject.transform;
        // Tells NGUI the target's widgets now belong to a different panel, so they are redrawn
        // there.
        NGUITools.ChangedPanel(target);
		
        AddEvent();
    }

    void Moveback(bool setbox)
    {
        // Xscale or Yscale of 0 hides Toushi only; -1 hides Toushi and the finger. Sizes are still
        // written below in both cases; for example, Xscale 2.5 gives a width of 250.
        if ((float)thisline.GetRowField(ExlField_GuideDetail.Xscale) == 0 || (float)thisline.GetRowField(ExlField_GuideDetail.Yscale) == 0)
        {//如果大小设置为0则表示隐藏镂空
            Toushi.SetActive(false);
        }
        else if ((float)thisline.GetRowField(ExlField_GuideDetail.Xscale) == -1 || (float)thisline.GetRowField(ExlField_GuideDetail.Yscale) == -1)
        {//如果大小设置为-1则隐藏镂空和手指
            Toushi.SetActive(false);
            Finger.gameObject.SetActive(false);
        }
        else
        {
            Toushi.SetActive(true);
        }

        ShowEffect((int)thisline.GetRowField(ExlField_GuideDetail.EffectNum));
        Toushi.GetComponent<UITexture>().width = (int)((float)thisline.GetRowField(ExlField_GuideDetail.Xscale) * 100);
        Toushi.GetComponent<UITexture>().height = (int)((float)thisline.GetRowField(ExlField_GuideDetail.Yscale) * 100);
        Back.GetComponent<BoxCollider>().enabled = setbox;
        if (thisline.GetRowField(ExlField_GuideDetail.Param_1).ToString() == "QuestWidget")
        {
            QuestEffect.SetActive(true);
        }
        else
        {
            QuestEffect.SetActive(false);
        }

        if (camera != null)
        {
            UIGuideMgr gm = camera.GetComponent<UIGuideMgr>();
            // Building steps (setbox false) show Box2 and hide Box; UI steps hide Box2.
            if (setbox)
            {
                gm.Box2.SetActive(false);
            }
            else
            {
                gm.Box2.SetActive(true);
                gm.Box.SetActive(false);
            }
        }
    }

    void ShowEffect(int id)
    {
        // Only the entry whose index equals id is activated, and null entries are skipped. An id
        // outside the array turns every effect off.
        for (int i = 0; i < Effect.LongLength; i++)
        {
            if (Effect[i] != null)
            {
                if (id == i)
                {
                    Effect[i].SetActive(true);
                }
                else
                {
                    Effect[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 主城切换到主城界面
    /// </summary>
    void ChangSecne()
    {
        WorldUIMain.Instance.CloseAllUIPanel();

        // Switches back from the world map only when it is currently shown; otherwise closing the
        // panels is enough.
        if (WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.OnSceneChange(null, true);
        }
    }

    void AddEvent()
    {
        // The handler goes on the highest-depth BoxCollider under the target, or on the target
        // itself when there is none.
        BoxCollider box = NGUITools.GetMaxDepthBox(target);
        if (box == null)
        {
           
            ep = target.AddComponent<UIEventProcess>();
            ep.OnClickEvent += OnClick;
        }
        else
        {
            
            ep = box.gameObject.AddComponent<UIEventProcess>();
            ep.OnClickEvent += OnClick;
        }
    }

    void AddEvent2()
    {
        // Only the first collider not named "4StateButton" gets the OnClick2 handler, because of
        // the break.
        BoxCollider[] box = target.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < box.Length; i++)
        {
            if (box[i].gameObject.name != "4StateButton")
            {
                
                ep = box[i].gameObject.AddComponent<UIEventProcess>();
                ep.OnClickEvent += OnClick2;
                break;
            }
        }
    }

    public void OnClick(object row)
    {
        GuideTips.CloseGuideTips();

        // Tips are closed even when there is no target left to restore.
        if (target == null)
        {
            return;
        }

        if (target.name == "BuffBtn")
        {
			// BuffBtn's collider is set to 100 by 85 on click.
			target.GetComponent<BoxCollider>().size = new Vector3(100.0f, 85.0f, 0);
        }

        ep.OnClickEvent -= OnClick;
        if (Finger != null)
        {
            Finger.gameObject.SetActive(false);
            Finger._UpdatePosSameCamera = false;
            Finger._TargetTrans = null;
        }

        if (TargetParent != null)
        {
            // The temporary panel's parent is the target's original parent, so this puts the
            // target back where it was, at its saved local position.
            target.transform.parent = Tempanel.gameObject.transform.parent;
            target.transform.localPosition = targetParentLocalPosition;
            if (target.name == "RepairBtn" || target.name == "AlertAgainstBtn")
            {
                // RepairBtn and AlertAgainstBtn also trigger C2CResetDockBtns once moved back.
                Game.C2CResetDockBtns();
            }
            Destroy(Tempanel.gameObject);
        }

        if (target != null)
        {
            NGUITools.ChangedPanel(target);
        }

        // An OverSound of "0" means no sound.
        string sound = thisline.GetRowField(ExlField_GuideDetail.OverSound).ToString();
        if (sound != "0")
        {
            AudioClip twoClip = GameAssetCache.LoadAudioClip(sound, false, true, true);
            if (twoClip != null)
            {
                BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(twoClip);
            }
        }

        // A Next of -1 ends the guide: it is recorded as done, the finger closed, the next guide
        // judged and pushOutLevelup called. Otherwise Box stays up for the following step.
        if ((int)thisline.GetRowField(ExlField_GuideDetail.Next) == -1)
        {
            Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide));
            UIGuideMgr.Instance.CloseFinger();
            UIGuideMgr.Instance.Box.SetActive(false);
            UIGuideMgr.Instance.settype(false);
            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
            Game.FreshmanGuideMgr.pushOutLevelup();
        }
        else
        {
            if (camera != null)
            {
                UIGuideMgr gm = camera.GetComponent<UIGuideMgr>();
                gm.Box.SetActive(true);
                gm.Box2.SetActive(false);
            }
        }

        Destroy(ep);

        // After a step has been handled the gate is normally closed, so this takes the else branch
        // and reopens it for the next call. InitGuideFinger runs here again only if the flags were
        // left open.
        if (IfClickDown && !ifInit)
        {
            InitGuideFinger(thisline);
        }
        else
        {
            IfClickDown = true;
            ifInit = false;
        }
        if (camera != null)
        {
            UIGuideMgr gm = camera.GetComponent<UIGuideMgr>();
            gm.Box2.SetActive(false);
        }
        // Clears the queue parameters, so a later queue step starts from zero.
        Timeid = 0;
        TimeType = 0;
    }

    public void OnClick2(object row)
    {
        GUIDebugger.AddDebugString("点击了地块2！");

        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.ShowGaiPian();
        }

        string sound = thisline.GetRowField(ExlField_GuideDetail.OverSound).ToString();
        if (sound != "0")
        {
            AudioClip twoClip = GameAssetCache.LoadAudioClip(sound, false, true, true);
            if (twoClip != null)
            {
                BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(twoClip);
            }
        }
        // Turns the building text box back on if FindInWorld or MoveFinish turned it off, and
        // drops the reference.
        if (tt != null)
        {
            tt.SetBox(true);
            tt = null;
        }
        ep.OnClickEvent -= OnClick;
        Finger.gameObject.SetActive(false);


        // Stops per-frame tracking, so the hidden finger is not moved again.
        IfUpdateFingerPosition = false;

        // Next of -1 closes the finger and both boxes; any other value keeps Box up and hides
        // Box2.
        if ((int)thisline.GetRowField(ExlField_GuideDetail.Next) == -1)
        {
            if (camera != null)
            {
                UIGuideMgr gm = camera.GetComponent<UIGuideMgr>();
                gm.CloseFinger();
                gm.Box.SetActive(false);
                gm.Box2.SetActive(false);
                gm.settype(false);
               
            }
        }
        else
        {
            if (camera != null)
            {
                UIGuideMgr gm = camera.GetComponent<UIGuideMgr>();
                gm.Box.SetActive(true);
                gm.Box2.SetActive(false);
            }
        }

        // Only the final step of a guide records it as done and moves the guide manager on.
        if ((int)thisline.GetRowField(ExlField_GuideDetail.Next) == -1)
        {
            Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide));
            if (camera != null)
            {
                UIGuideMgr gm = camera.GetComponent<UIGuideMgr>();
                gm.CloseFinger();
                gm.Box.SetActive(false);
                gm.settype(false);
            }
            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
            Game.FreshmanGuideMgr.pushOutLevelup();
        }

        Destroy(ep);

        if (IfClickDown && !ifInit)
        {
            InitGuideFinger(thisline);
        }
        else
        {
            IfClickDown = true;
            ifInit = false;
        }
        // Removes the building id registered in FindInWorld.
        CityMainBackgroupMgr.Instance.RemoveOnClickBuildId(id);
        // IfClickDown ends true on every path, whatever the gate branch above did.
        IfClickDown = true;
        GuideTips.CloseGuideTips();
    }


    //强制跳过当前指引
    public void Skip()
    {
        // Clears the guide manager's current row and both boxes, then records this row's guide as
        // done.
        GuideTips.CloseGuideTips();
        UIGuideMgr.Instance.thisline = null;
        UIGuideMgr.Instance.settype(false);
        UIGuideMgr.Instance.Box.SetActive(false);
        UIGuideMgr.Instance.Box2.SetActive(false);
        Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide));
        // The Guide field is read before this object is destroyed. The method still goes on to
        // judge the next guide after DestroyImmediate.
        DestroyImmediate(this.gameObject);
        Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
    }


    public void NextBtn()
    {
        // Moves the guide on through C2CGuide.
        Game.C2CGuide();
    }
}
