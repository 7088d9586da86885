/*
 * Drives one city plot from a server building record. Init stores the record, places the plot from
 * its CitySpace table row, and builds or rebuilds the child building object, the floating label
 * and the queue timer bar. It then refreshes the label's upgrade, repair, research, aircraft,
 * ship-factory and lottery indicators. Awake subscribes handlers to Game events that re-run those
 * same indicator checks, and OnDestroy removes them. Clicks reach OnBuildingClicked or
 * OnSpaceClicked through the child's UIButtonMessage; they go through a blocking BackPanel and
 * then send an unlock request, open a building panel or open the build list. Update reads
 * info.type without a null check, so info must be set by Init or updateResStateButton before the
 * first frame.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class CityBuildingMgr: ComponentBase
{
    /// <summary>
    /// Plot id, copied from the server record in Init. It is the key into the CitySpace table and
    /// is compared with args.values[0] of building-queue entries.
    /// </summary>
    public int ID = 0;
    /// <summary>
    /// Server building type number, compared both with BuildingType values and with raw numbers
    /// such as 1, 2, 4, 6 and 9.
    /// </summary>
    public int Type = 0;
    [HideInInspector]public float CurrentX = 0;
    /// <summary>
    /// Set by Init to the CoordinateY column of this plot's CitySpace row.
    /// </summary>
    [HideInInspector]public float CurrentY = 0;
    [HideInInspector]public float TexutrePlaneZ = 0;
    /// <summary>
    /// Latest server record for this plot. Init replaces it every time; updateResStateButton
    /// replaces it only when it is null or the incoming id matches.
    /// </summary>
    S2CBuildingInfo info = null;
    /// <summary>
    /// SpaceType column of the plot's CitySpace row, passed to the build list when an empty plot is
    /// clicked.
    /// </summary>
    int spaceType = 0;
    /// <summary>
    /// Static, so all plots share it; the first Awake fills it. Maps a building type to the panel
    /// prefab named in the Building table, and types whose prefab fails to load have no entry.
    /// CommonBuildingClickedProcess looks up the panel to open here.
    /// </summary>
    public static Dictionary<BuildingType, GameObject> cityBuildingDict;
    /// <summary>
    /// Resource skin on the building object. SetAnimationClip creates it, and Init clears it
    /// whenever the building object is rebuilt so the next skin is created afresh.
    /// </summary>
    ResourceMgr _resMgr = null;//资源升级贴图节点
    /// <summary>
    /// Click highlight shared by building clicks and empty-plot clicks. It is destroyed and
    /// recreated when the click kind switches; see isLastSpace and isLastBuilding.
    /// </summary>
    ResourceMgr _clickEffectResMgr = null;//点击特效贴图节点
    /// <summary>
    /// "Can unlock" marker that CanUpgradeEffect creates once and then toggles; hiding it while
    /// visible triggers the unlock effect.
    /// </summary>
    ResourceMgr _UpgradeEffectResMgr = null;//是否可升级贴图节点
    ResourceMgr _UpdateEffectResMgr = null;//升级特效贴图节点
    /// <summary>
    /// Cached copy of the last record's is_empty flag. A change forces the building object to be
    /// rebuilt.
    /// </summary>
    bool _is_empty = false;
    /// <summary>
    /// Start at -1 so the first Init always counts as a change. -1 also means "no earlier level" in
    /// the level-up test.
    /// </summary>
    int _level = -1;
    int _state = -1;
    int _unlock = 0;
    /// <summary>
    /// True between the click effect starting and OnClickEffectCallback. The callback clears it
    /// first and then sets it again before CommonBuildingClicked.
    /// </summary>
    bool _InvokeBegin = false;//true表示在响应中
    /// <summary>
    /// Click gate. OnClickEffect and OnSpaceClicked clear it; the unlock paths,
    /// CommonBuildingClicked and OnSpaceClickedProcess set it again. While false, further clicks
    /// are ignored.
    /// </summary>
    bool _canOnClicking = true;//true表示可以响应
    string _LevelMusicName = "";//记录当前的音效名字
    /// <summary>
    /// Makes sure Init subscribes the wound handler only once per plot.
    /// </summary>
    bool _IsAddS2CWoundEvt = false;//是否添加英雄血量改变协议
    /// <summary>
    /// Set by Init only when the level went up from a known value. SetAnimationClip reads it to
    /// play the upgrade effect.
    /// </summary>
    bool _IsLevelUped = false;//用于判断建筑升级前等外部变量
    private bool isOutcityLand=false;
    private bool isUnlock;
    private ExlRow citySpaceline = null;
    private GameObject citybuildingTextPre = null;
    private GameObject cityTextobj = null;
    private CityBuildingText cityTextObjMesh = null;
    private GameObject citybuildingTimePre = null;
    private GameObject cityBuildingTimeObj = null;
    private ComBuildingTimeList cityBuildingTimeList = null;
    private PBQueueTimeInfo tempTimeInfo = null;
    private AnimationRes _AnimationRes = null;
    private GameObject _BuildGo = null;
    private int _Type = 0;
    private JudgeJfInView _JudgeViewText;
    private JudgeJfInView _JudgeViewBuildRes;
    /// <summary>
    /// Base level required to unlock this plot, read from CitySpace. At -1 (no row)
    /// CanUpgradeEffect never shows the can-unlock marker.
    /// </summary>
    private int needBaseLv = -1;
    private GameObject UpdateEffect = null;
    private GameObject UnlockEffect = null;
    /// <summary>
    /// True while RoleData key 107 is 0. UpdateRoleData uses it to play the lottery unlock effect
    /// exactly once, on the change to nonzero.
    /// </summary>
    private bool LotteryLocked;//抽奖建筑是否解锁
    private GameObject CanUnlockEffectForLottery;
    private bool isCC;
    private bool isBB;
    private bool isDD;
    private float stoneAdd;
    private float woodAdd;
    private float silverAdd;
    private bool isStartUpdate;
    /// <summary>
    /// Lets Update compute the resource wait limits on its first frame only.
    /// </summary>
    private bool isInitResValue;

    /// <summary>
    /// Time window, in the same seconds as summary_time. Row 99 of GameConfig (Arg1) overrides it.
    /// </summary>
    float limiteTime = 300;//资源建筑的时间限制
    /// <summary>
    /// Caps for the three resource buildings. Row 99 of GameConfig (Arg4, Arg3, Arg2) overrides
    /// them.
    /// </summary>
    float N_limite = 1;//资源建筑的上限（N矿）
    float O_limite = 1;//资源建筑的上限（O矿）
    float P_limite = 1;//资源建筑的上限 （P矿）
    /// <summary>
    /// Seconds since summary_time before the collect button shows. Stays at -1 until
    /// initResValueTime runs.
    /// </summary>
    float curLimiteTime_N = -1;
    float curLimiteTime_O = -1;
    float curLimiteTime_P = -1;

    /// <summary>
    /// Subscribes every event handler in Awake, before any Init. OnDestroy removes the same
    /// delegates; removal matches them because delegate equality compares the target and the
    /// method.
    /// </summary>
    public void Awake()
    {
		Singleton<Game>.Instance.QueueTimeFinish +=  new Game.OnQueueTimeFinish(OnQueueTimeFinish);
		Singleton<Game>.Instance.QueueTimeUpdate +=  new Game.OnS2CQueueTimeUpdate(OnQueueTimeUpdate);
        Singleton<Game>.Instance.GetPlane += new Game.OnS2CGetPlane(GetPlane);//显示飞机生产状态--收集和生产
        Singleton<Game>.Instance.AirItemAdd += new Game.OnAirItemAdd(AirItemAdd);
        Singleton<Game>.Instance.AirItemDelete += new Game.OnAirItemDelete(AirItemDelete);
        Singleton<Game>.Instance.ItemUpdate += new Game.OnS2CItemUpdate(ItemS2CUpdate);
        Singleton<Game>.Instance.AirOnACChanged += new Game.OnS2CAirOnACChanged(AirOnACChanged);
        Singleton<Game>.Instance.ShipFactoryEvt += new Game.OnShipFactoryDel(shipUpdate);
        Singleton<Game>.Instance.QueueTimeFinshInMgr += new Game.OnQueueTimeFinshInMgr(BulidQueueUpdate);//完成建筑队列中的某一个建筑所对应的队列消息通知
        Singleton<Game>.Instance.ResUpdateEvt += new Game.OnS2CResUpdate(updateResStateButton);//更新资源建筑显示状态
        Singleton<Game>.Instance.RoleDataUpdateTo += new Game.OnRoleDataUpdate(UpdateRoleData);//玩家信息更新
        Singleton<Game>.Instance.MainCityDataEvt += new Game.OnS2CMainCityDel(UpdateRoleData);
        // Only the first plot to wake builds the shared map; later plots reuse it.
        if (cityBuildingDict == null)
        {
            cityBuildingDict = new Dictionary<BuildingType, GameObject>();
            ExlData cityTypedata = ExlDataMgr.Building;
            for (int i = 0; i < cityTypedata.GetRowCount(); i++)
            {
                ExlRow cityRow = cityTypedata.GetRowByIndex(i);
                // BuildingID goes through ToString and int.Parse, so a non-numeric value throws
                // FormatException. Dictionary.Add also throws on a repeated id, so ids in the
                // table must be unique.
                int id = int.Parse(cityRow.GetRowField(ExlField_Building.BuildingID).ToString());
                string prefab = (string)cityRow.GetRowField(ExlField_Building.Prefabs);

                GameObject go = Resources.Load(prefab) as GameObject;
                if (go != null)
                {
                    cityBuildingDict.Add((BuildingType)id, go);
                }
            }
        }
		// Label and timer prefabs are loaded per plot here. Init and SetBuildingTime instantiate
		// them later.
		citybuildingTextPre = GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityBuildingText",false,true,true) as GameObject;
        citybuildingTimePre = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/ComBuildingTimeList", false, true, true) as GameObject;
    }
    /// <summary>
    /// Also removes the wound handler that Init adds only for type 2. For plots that never
    /// subscribed, removing a delegate that is not on the event does nothing.
    /// </summary>
    void OnDestroy()
    {
		Singleton<Game>.Instance.QueueTimeFinish -=  new Game.OnQueueTimeFinish(OnQueueTimeFinish);
		Singleton<Game>.Instance.QueueTimeUpdate -=  new Game.OnS2CQueueTimeUpdate(OnQueueTimeUpdate);
        Singleton<Game>.Instance.S2CWoundEvt -= new Game.S2CWoundDelegate(this.OnDockServiceProcess);
        Singleton<Game>.Instance.GetPlane -= new Game.OnS2CGetPlane(GetPlane);
        Singleton<Game>.Instance.AirItemAdd -= new Game.OnAirItemAdd(AirItemAdd);
        Singleton<Game>.Instance.AirItemDelete -= new Game.OnAirItemDelete(AirItemDelete);
        Singleton<Game>.Instance.ItemUpdate -= new Game.OnS2CItemUpdate(ItemS2CUpdate);
        Singleton<Game>.Instance.AirOnACChanged -= new Game.OnS2CAirOnACChanged(AirOnACChanged);
        Singleton<Game>.Instance.QueueTimeFinshInMgr -= new Game.OnQueueTimeFinshInMgr(BulidQueueUpdate);
        Singleton<Game>.Instance.ShipFactoryEvt -= new Game.OnShipFactoryDel(shipUpdate);
        Singleton<Game>.Instance.RoleDataUpdateTo -= new Game.OnRoleDataUpdate(UpdateRoleData);//玩家信息更新
        Singleton<Game>.Instance.MainCityDataEvt -= new Game.OnS2CMainCityDel(UpdateRoleData);
        Singleton<Game>.Instance.ResUpdateEvt -= new Game.OnS2CResUpdate(updateResStateButton);
    }

    /// <summary>
    /// Destroys any live unlock or upgrade particle object when the component is disabled.
    /// </summary>
    void OnDisable()
    {
        UnDisplay();
    }

    void Start()
    {
    }

    /// <summary>
    /// 表示该建筑是否已经解锁
    /// </summary>
    /// <returns><c>true</c>, if if unlock was geted, <c>false</c> otherwise.</returns>
    public bool GetIfUnlock()
    {
        // Only the value 1 counts as unlocked; 0 and any other value return false.
        if (_unlock == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 得到建筑消息
    /// </summary>
    /// <value>The building info.</value>
    public S2CBuildingInfo BuildingInfo
    {
        get
        {
            return this.info;
        }
    }

    /// <summary>
    /// 资源升级贴图节点
    /// </summary>
    public ResourceMgr ResMgr
    {
        get
        {
            return _resMgr;
        }
    }

    #region BuildingTime
    /// <summary>
    /// 队列完成的回调消息通知
    /// </summary>
    /// <param name="type">Type.</param>
    private void OnQueueTimeFinish(QueueTimeType type)
    {
        if (cityBuildingTimeList == null || cityBuildingTimeList.TotalInfoList == null || cityBuildingTimeList.TotalInfoList.Count == 0)
        {
            return;
        }
        if (type == QueueTimeType.QUEUE_FORGING)
        {
            GetPlane();
        }
        for (int i = 0; i < cityBuildingTimeList.TotalInfoList.Count; i++)
        {
            if (cityBuildingTimeList.TotalInfoList[i].type != 1 && cityBuildingTimeList.TotalInfoList[i].type == (int)type)//1.队列时间有三种第二种是建筑，将其去掉
            {
                cityBuildingTimeList.TotalInfoList.Remove(cityBuildingTimeList.TotalInfoList[i]);
            }
        }
    }

    /// <summary>
    /// 完成建筑队列中的某一个建筑所对应的队列
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="indId">Identifier.</param>
    private void BulidQueueUpdate(QueueTimeType type,int indId,PBQueueTimeInfo info)
    {
        if (cityBuildingTimeList == null || cityBuildingTimeList.TotalInfoList == null || cityBuildingTimeList.TotalInfoList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < cityBuildingTimeList.TotalInfoList.Count; i++)
        {
            if (cityBuildingTimeList.TotalInfoList[i].type == 1 && cityBuildingTimeList.TotalInfoList[i].type == (int)type && cityBuildingTimeList.TotalInfoList[i].index == indId)//1.队列时间有三种第二种是建筑，将其去掉
            {
                if (int.Parse(cityBuildingTimeList.TotalInfoList[i].args.values[3]) == 1)
                {
                    QueueTimeUI.Instance.freeBtone = false;
                }
                else if (int.Parse(cityBuildingTimeList.TotalInfoList[i].args.values[3]) == 2)
                {
                    QueueTimeUI.Instance.freeBttwo = false;
                }
                cityBuildingTimeList.TotalInfoList.Remove(cityBuildingTimeList.TotalInfoList[i]);
            }
        }
    }
	
    /// <summary>
    /// Keeps the last update in tempTimeInfo. Type 9 also re-runs GetPlane, which acts only on type
    /// 9 plots. ShowBuildingTimeList then decides whether this plot displays the entry.
    /// </summary>
    private void OnQueueTimeUpdate(PBQueueTimeInfo ays)
    {
        tempTimeInfo=ays;
		
		//需要监听的全局倒计时队列
		if(ays.type == 9)
		{
			GetPlane();
		}
        ShowBuildingTimeList(tempTimeInfo);
		
    }
	
	#endregion BuildingTime
	
    /// <summary>
    /// 初始化建筑
    /// </summary>
    /// <param name="buildingInfo">Building info.</param>
    public void Init(S2CBuildingInfo buildingInfo)
    {
        info = buildingInfo;
        ID = buildingInfo.id;
        ExlRow row = ExlDataMgr.CitySpace.GetRowById(ID);
        if (row != null)
        {
            // Unboxing with (int) needs the field to be stored as a boxed int; any other stored
            // type throws InvalidCastException.
            needBaseLv = (int)(row.GetRowField(ExlField_CitySpace.NeedBuildingLv));
        }
        bool IsChange = false;
        //该条代码是/**判断外部状态是否改变**/
        if (Type != buildingInfo.type || _level != buildingInfo.level || _state != buildingInfo.state || _unlock != buildingInfo.unlock)
        {
            IsChange = true;
        }
        //判断该建筑是升级后的建筑
        _IsLevelUped = false;
        // Example: previous level 3 and new level 4 gives true. The first call (_level -1), a drop
        // to level 0 or a type-0 record gives false.
        if (_level > -1 && _level < buildingInfo.level && buildingInfo.level != 0 && buildingInfo.type != 0)
        {
            _IsLevelUped = true;
        }
        Type = buildingInfo.type;
        _state = buildingInfo.state;
        _level = buildingInfo.level;
        _unlock = buildingInfo.unlock;

        citySpaceline = ExlDataMgr.CitySpace.GetRowById(buildingInfo.id);
        if (citySpaceline != null)//初始化各个建筑动画
        {
            string[] posStr = citySpaceline.GetRowField(ExlField_CitySpace.BuildingTextPos).ToString().Split(',');
            // The lottery building sets up its animation without playing it at once; other
            // buildings use InitAnim. Both receive whether the plot is unlocked.
            if (this.Type == (int)BuildingType.LotteryBuilding)
            {
                AnimationResCtrl.InitAnimNoInitPlay(citySpaceline.GetRowField(ExlField_CitySpace.AnimIds).ToString(), buildingInfo.unlock == 1);
            }
            else
            {
                AnimationResCtrl.InitAnim(citySpaceline.GetRowField(ExlField_CitySpace.AnimIds).ToString(),buildingInfo.unlock==1);
            }
            // Only a two-part "x,y" BuildingTextPos creates and places the label. Any other value
            // skips the label, its CityBuildingText and its view tracker here.
            if (posStr.Length == 2)//初始化建筑文字
            {
                float posx = float.Parse(posStr[0]);
                float posy = float.Parse(posStr[1]);
                if (cityTextobj == null)
                {
                    // The label is created once and kept across Init calls; only its position and
                    // content are refreshed.
                    cityTextobj = NGUITools.AddChild(this.gameObject, citybuildingTextPre);
                }
                if(cityTextobj!=null)
                {
                    // The label's depth and rotation depend on the type. Empty plots drop 17 units
                    // below the given y at z 15.
                    if (buildingInfo.type == (int)BuildingType.Alliance)
                    {
                        cityTextobj.transform.localPosition = new Vector3(posx, posy, 4f);
                    }
                    else if (buildingInfo.type == (int)BuildingType.RadioActivity)
                    {
                        cityTextobj.transform.localPosition = new Vector3(posx, posy, 20);
                        cityTextobj.transform.localEulerAngles = new Vector3(25f, 45f, 26f);
                        cityTextobj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    }
                    else if (buildingInfo.type == 1)
                    {
                        cityTextobj.transform.localPosition = new Vector3(posx, posy, 5f);
                    }
                    else if (buildingInfo.type == 4)
                    {
                        cityTextobj.transform.localPosition = new Vector3(posx, posy, 8f);
                    }
                    else if (buildingInfo.type == (int)BuildingType.GiftBuilding)
                    {
                        cityTextobj.transform.localPosition = new Vector3(posx, posy, 20);
                        cityTextobj.transform.localEulerAngles = new Vector3(0, 0, 330);
                    }
                    else if (buildingInfo.is_empty)
                    {
                        cityTextobj.transform.localPosition = new Vector3(posx, posy - 17f, 15f);
                    }
                    else
                    {
                        cityTextobj.transform.localPosition = new Vector3(posx, posy, 15f);
                    }

                    if (cityTextObjMesh == null)
                    {
                        cityTextObjMesh = cityTextobj.GetComponent<CityBuildingText>();
                    }


                    //初始化文字内容显示与否
                    if ((int)(citySpaceline.GetRowField(ExlField_CitySpace.SpaceType)) == 4 && buildingInfo.is_empty)
                    {
                        cityTextObjMesh.Init(buildingInfo.type, buildingInfo.level, buildingInfo.unlock, true);
                    }
                    else
                    {
                        cityTextObjMesh.Init(buildingInfo.type, buildingInfo.level, buildingInfo.unlock, false);
                    }
                    // The label's view tracker is added once. It is registered with the view
                    // controller only when ResetList returns true.
                    if (_JudgeViewText == null)
                    {
                        _JudgeViewText = cityTextobj.AddComponent<JudgeJfInView>();
                        _JudgeViewText.isUI = true;
                        if(_JudgeViewText.ResetList())
                        {
                            CityMainManager.Instance._JudgeIfInViewCtrl.AddViewItem(_JudgeViewText);
                        }
                    }
                }
            }
            // Timer bars are skipped for SpaceType -1 and for the listed special types. For the
            // rest, SetBuildingTime creates the bar and every current queue entry is replayed, so
            // timers already running appear straight away.
            int spaceType = (int)(citySpaceline.GetRowField(ExlField_CitySpace.SpaceType));

            //添加进度条
            if (spaceType != -1 && 
                Type != (int)BuildingType.RadioActivity && 
                Type != (int)BuildingType.GiftBuilding &&
                Type != (int)BuildingType.Alliance && 
                Type != (int)BuildingType.AirShipDetailsBuilding && 
                Type != (int)BuildingType.LotteryBuilding && 
                Type != (int)BuildingType.ResearchInstitute
                )//生成队列根据不同类型来判断:1.生成队列 2.探雷 3.维修 4.扫描
            {
                //初始化时间条对象
                SetBuildingTime();
                
                //刷新时间列表
				foreach(var ays in Game.QueTimeMgr.QueueTimeList)
				{
					ShowBuildingTimeList(ays);
				}
            }

            this.spaceType = (int)(citySpaceline.GetRowField(ExlField_CitySpace.SpaceType));

            if (citySpaceline == null)
            {
                return;
            }

            // Both coordinates are unboxed as float, so the fields must hold boxed floats. The
            // plot is placed at depth 90 under its parent.
            float x = (float)citySpaceline.GetRowField(ExlField_CitySpace.CoordinateX);
            float y = (float)citySpaceline.GetRowField(ExlField_CitySpace.CoordinateY);
            this.CurrentY = (float)citySpaceline.GetRowField(ExlField_CitySpace.CoordinateY);
            Vector3 pos = new Vector3(x, y, 90);
            base.gameObject.transform.localPosition = pos;
        }
        // Rebuilds the building object when it is missing or when the empty flag or type changed.
        // The old tracker is unregistered and the old object destroyed first. _resMgr is cleared
        // so SetAnimationClip builds a new skin, and IsChange is forced.
        if (_BuildGo == null ||
            buildingInfo.is_empty != _is_empty ||
            _Type != buildingInfo.type)//初始化建筑对象
        {
            if (_JudgeViewBuildRes != null)
            {
                CityMainManager.Instance._JudgeIfInViewCtrl.RemoveJudegeIfInView(_JudgeViewBuildRes);
                _JudgeViewBuildRes = null;
            }
            GameObject.Destroy(_BuildGo);
            _resMgr = null;

            IsChange = true;

            // OilRig, Quarry and Villa use the same prefab as an empty plot, but
            // CreateOutCityBuilding routes their clicks to OnBuildingClicked rather than
            // OnSpaceClicked.
            if (buildingInfo.is_empty)
            {
                _BuildGo = SetEmptyLand();
            }
            else if (Type == (int)(BuildingType.RadioActivity))
            {
                _BuildGo = CreateActivityBuild();
            }
            else if (Type == (int)(BuildingType.GiftBuilding))
            {
                _BuildGo = CreateLiveGiftBuild();
            }
            else if (Type == (int)(BuildingType.OilRig))
            {
                _BuildGo = CreateOutCityBuilding();
            }
			else if(Type == (int)BuildingType.Quarry)
            {
                _BuildGo = CreateOutCityBuilding();
            }
            else if(Type == (int)BuildingType.Villa)
            {
                _BuildGo = CreateOutCityBuilding();
            }
            else
            {
                _BuildGo = CreateCommonBuilding();
            }
            _is_empty = buildingInfo.is_empty;
            _Type = buildingInfo.type;
        }
        _LevelMusicName = GetAudioClipName((int)(this.Type));//初始化音效

        //更改建筑建筑状态
        if (IsChange)
        {
            //换皮
            if (this.Type != (int)BuildingType.GiftBuilding)
            {
                NGUITools.ClearChildren(this._BuildGo.transform);
            }
            SetAnimationClip(this._BuildGo, this.Type, this._level, _state, _unlock);
        }

        //该建筑是船坞维修时添加英雄产生伤害的协议
        if (!_IsAddS2CWoundEvt && info.type == 2)
        {
            Singleton<Game>.Instance.S2CWoundEvt += new Game.S2CWoundDelegate(this.OnDockServiceProcess);
            _IsAddS2CWoundEvt = true;
        }

        // A new building object gets a new tracker. On a change, an existing tracker is registered
        // again or removed depending on ResetList.
        if (_JudgeViewBuildRes == null)
        {
            _JudgeViewBuildRes = _BuildGo.AddComponent<JudgeJfInView>();
            _JudgeViewBuildRes.isUI = false;
            if(_JudgeViewBuildRes.ResetList())
            {
                CityMainManager.Instance._JudgeIfInViewCtrl.AddViewItem(_JudgeViewBuildRes);
            }

        }
        else if (IsChange)
        {
            if (_JudgeViewBuildRes.ResetList())
            {
                CityMainManager.Instance._JudgeIfInViewCtrl.AddViewItem(_JudgeViewBuildRes);
            }
            else
            {
                CityMainManager.Instance._JudgeIfInViewCtrl.RemoveJudegeIfInView(_JudgeViewBuildRes);
            }
        }
        // The upgrade marker shows only when this plot is not already in the building queue and
        // UpgradeState allows an upgrade for the record.
        LevelUpProcess(CheckQueueTime() && CityBuildingUIMgr.UpgradeState(info));

        //船坞维修
        DockServiceProcess(true);
        //研究
        ReseachProcess(JugdeReseach());
		
		//判断制空和建筑列表有没有生产中
		GetPlane();

        CanUpgradeEffect();
        GetBBShip();
        GetCCShip();
        GetDDShip();

        //转盘显示免费的特效
        ShowCanFreeLotteryEffect();
    }

    /// <summary>
    /// 设置一个资源详细信息显示与否
    /// </summary>
    /// <param name="resName"></param>
    /// <param name="vis"></param>
    public void SetResDetailVis(string resName, bool vis)
    {
        if (ResMgr == null)
        {
            return;
        }


        ResourceItem resItem = ResMgr.GetResItemByResName(resName);

        if (resItem == null)
        {
            return;
        }

        if (vis != resItem.Active)
        {
            resItem.Active = vis;
        }

    }

    /// <summary>
    /// 加载抽奖建筑模型
    /// </summary>
    /// <returns>GameObject</returns>
    GameObject CreateLiveGiftBuild()
    {
        GameObject go = GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityGiftBuildPrefab",false,true,true) as GameObject;
        GameObject emptyLand = NGUITools.AddChild(this.gameObject, go);
        emptyLand.GetComponent<UIButtonMessage>().target = this.gameObject;
        emptyLand.GetComponent<UIButtonMessage>().functionName = "OnBuildingClicked";

        return emptyLand;

    }

    /// <summary>
    /// 加载活动建筑模型
    /// </summary>
    /// <returns>GameObject</returns>
    GameObject CreateActivityBuild()
    {
        GameObject go = GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityActivityPrefab",false,true,true) as GameObject;
        GameObject emptyLand = NGUITools.AddChild(this.gameObject, go);
        emptyLand.GetComponent<UIButtonMessage>().target = this.gameObject;
        emptyLand.GetComponent<UIButtonMessage>().functionName = "OnBuildingClicked";

        return emptyLand;
    }

    /// <summary>
    /// 加载空建筑物
    /// </summary>
    /// <returns></returns>
    GameObject SetEmptyLand()
    {
        GameObject go = GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityOutCityPrefab",false,true,true) as GameObject;
        GameObject emptyLand = NGUITools.AddChild(this.gameObject, go);
        emptyLand.GetComponent<UIButtonMessage>().target = this.gameObject;
        emptyLand.GetComponent<UIButtonMessage>().functionName = "OnSpaceClicked";
        return emptyLand;
    }

    /// <summary>
    /// 加载一个基本建筑
    /// </summary>
    /// <returns></returns>
    GameObject CreateCommonBuilding()
    {
        GameObject go = GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityBuildingPrefab",false,true,true) as GameObject;
        GameObject commonBuild = NGUITools.AddChild(this.gameObject, go);
        commonBuild.GetComponent<UIButtonMessage>().target = this.gameObject;
        commonBuild.GetComponent<UIButtonMessage>().functionName = "OnBuildingClicked";
        return commonBuild;
    }

    GameObject CreateOutCityBuilding()
    {
        GameObject go = GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityOutCityPrefab",false,true,true) as GameObject;
        GameObject OutCityBuildingObj = NGUITools.AddChild(this.gameObject, go);
        OutCityBuildingObj.GetComponent<UIButtonMessage>().target = this.gameObject;
        OutCityBuildingObj.GetComponent<UIButtonMessage>().functionName = "OnBuildingClicked";

        return OutCityBuildingObj;
    }

    /// <summary>
    /// Levels below 1 are raised by one before the lookup: 0 becomes 1 and -1 becomes 0. The first
    /// call creates the skin. Later calls swap it only when the looked-up Resources row id differs.
    /// When no row is found the method returns before any level-up effect.
    /// </summary>
    void SetAnimationClip(GameObject go, int buildingType, int level, int state, int unlock)
    {
        if (level < 1)
        {
            level++;
        }

        if (_resMgr == null)
        {
            _resMgr = ResourceAddMgr.AddRes(go, (EReFunctionType)buildingType, level, 0);
        }
        else
        {
            ExlRow newRow = ResourceAddMgr.GetResRow(go, (EReFunctionType)buildingType, level, 0);
            if (newRow == null)
            {
                return;
            }
            int resTableId = int.Parse(newRow.GetRowField(ExlField_Resources.ID).ToString());
            if (resTableId != _resMgr.ResId)
            {
                _resMgr.SetRes(newRow, 0);
            }
        }
        if (_IsLevelUped)
        {          
            // Plays only when Init saw a real level increase on this call.
            PlayUpdateEffect();
        }
    }

    /// <summary>
    /// 升级成功时调用
    /// </summary>
    void PlayUpdateEffect()
    {
        GameObject updateEffPrefab = GameAssetCache.LoadPrefab("WSParticleEffect/t_jiesuo_02",false,true,true) as GameObject;
        UpdateEffect = NGUITools.AddChild(this.gameObject, updateEffPrefab);
        Invoke("UnUpdateEffDisplay", 3f);//延迟三秒销毁
    }

    /// <summary>
    /// 升级后的特效
    /// </summary>
    void UnUpdateEffDisplay()
    {
        if (UpdateEffect != null)
        {
            GameObject.Destroy(UpdateEffect);
        }
    }

    /// <summary>
    /// 查询队列看Id是否已经在升级队列里面
    /// </summary>
    /// <returns><c>true</c> if this instance check queue time; otherwise, <c>false</c>.</returns>
    bool CheckQueueTime()
    {
        List<PBQueueTimeInfo> item =Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
        foreach (PBQueueTimeInfo ts in item)
        {
            if (int.Parse(ts.args.values[0]) == this.ID)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 设置建筑队列
    /// </summary>
    public void SetBuildingTime()
    {
        if (cityBuildingTimeObj == null)
        {
            cityBuildingTimeObj = NGUITools.AddChild(this.gameObject, citybuildingTimePre);
        }

        float posx = 0;
        float posy = -17f;
        string[] posStr = citySpaceline.GetRowField(ExlField_CitySpace.BuildingTimePos).ToString().Split(',');
        if (posStr.Length == 2)
        {
            posx = float.Parse(posStr[0]);
            posy = float.Parse(posStr[1]);
        }
        if (cityBuildingTimeObj != null)
        {
            cityBuildingTimeObj.transform.localPosition = new Vector3(posx, posy, 20);
            if (cityBuildingTimeObj.gameObject.activeSelf)
            {
                cityBuildingTimeObj.gameObject.SetActive(false);
            }
            if (cityBuildingTimeList == null)
            {
                cityBuildingTimeList = cityBuildingTimeObj.GetComponent<ComBuildingTimeList>();
            }
        }
    }

    /// <summary>
    /// Wound-event handler. It always passes active = true.
    /// </summary>
    void OnDockServiceProcess()
    {
        this.DockServiceProcess(true);
    }
	
	/// <summary>
	/// 船坞维修处理
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	public void DockServiceProcess(bool active)
	{
        if (info != null && info.type != 2)
		{
			return;
		}
		
		//没解锁也不处理
		if (info.unlock == 0)
		{
			return;
		}
		//获取初始的门限值
        int Num = ExlField_Guide.GetWoundNum();

        //UI上矫正损兵值
		if(
			Game.HospitalMgr.WoundNum > ExlField_Guide.GetWoundNum()
			|| 
            (Game.FreshmanGuideMgr.ifHappendByID(33) && Game.HospitalMgr.WoundNum > 0)
		  )
		{
			if (active && Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_HEALING,-1) == null)
            {
                cityTextObjMesh.InitBuildingState(true, this.info.type, this.info.id);
			}
			else
            {
                cityTextObjMesh.InitBuildingState(false, this.info.type, this.info.id);
			}
		}
		else
		{
            cityTextObjMesh.InitBuildingState(false, this.info.type, this.info.id);
		}
	}

    /// <summary>
    /// 升级状态监控
    /// </summary>
    void CanUpgradeEffect()
    {
        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= this.needBaseLv && needBaseLv != -1 && info.unlock == 0)//未解锁才需要出现
        {
            if (Type == (int)BuildingType.BattleshipFactory && !Game.FreshmanGuideMgr.ifHappendByID(1))
            {
                if (_UpgradeEffectResMgr != null)
                {
                    _UpgradeEffectResMgr.gameObject.SetActive(false);
                }
                return;
            }
            int Id = ExlField_Building.GetBuildingUnlockEffectId(Type);
            if (_UpgradeEffectResMgr == null)
            {
                _UpgradeEffectResMgr = ResourceAddMgr.AddRes(this.gameObject, Id);
            }
            else
            {
                _UpgradeEffectResMgr.SetRes(Id, 0);
                _UpgradeEffectResMgr.gameObject.SetActive(true);
            }
        }
        else
        {
            if (_UpgradeEffectResMgr != null && _UpgradeEffectResMgr.gameObject.activeSelf)
            {
                _UpgradeEffectResMgr.gameObject.SetActive(false);
                PlayUnlockEffect();
                    
            }
        }
    }

    /// <summary>
    /// 船厂升级后解锁船厂制造
    /// </summary>
    public void UpgradeEffectForBattleshipFactory()
    {
        CanUpgradeEffect();
    }

    /// <summary>
    /// 解锁的特效
    /// </summary>
    /// <param name="IsLottery">If set to <c>true</c> is lottery.</param>
    void PlayUnlockEffect(bool IsLottery = false)
    {
        GameObject unlockEffPrefab = GameAssetCache.LoadPrefab("WSParticleEffect/t_jiesuo_02", false, true, true) as GameObject;
        UnlockEffect = NGUITools.AddChild(this.gameObject, unlockEffPrefab);
        if (IsLottery)
        {
            UnlockEffect.transform.localPosition = new Vector3(10f, 0f, 0);
        }
        Invoke("UnDisplay", 5f);
    }

    /// <summary>
    /// 销毁特效
    /// </summary>
    void UnDisplay()
    {
        if (UnlockEffect != null)
        {
            GameObject.Destroy(UnlockEffect);
        }
        if (UpdateEffect != null)
        {
            GameObject.Destroy(UpdateEffect);
        }
    }

    /// <summary>
    /// 转盘显示特效
    /// </summary>
    void ShowCanFreeLotteryEffect()
    {
        if (info.type == (int)(BuildingType.LotteryBuilding))
        {
            GameDebug.Log("判断显示不显示","MyDebug=");
			if (Singleton<Game>.Instance != null)
			{
				if (!Singleton<Game>.Instance.RoleData.ContainsKey(107))
                {
                   AnimationResCtrl.StopEffectLottery();
                    GameDebug.Log("不显示","MyDebug=");
                    return;
                }
                if (Singleton<Game>.Instance.RoleData[107] == 0)
                {
                    AnimationResCtrl.StopEffectLottery();
                    GameDebug.Log("不显示","MyDebug=");
                }
                else if (Singleton<Game>.Instance.RoleData[107] == 1 && Singleton<Game>.Instance.RoleData[110] >= 1)
                {
                    AnimationResCtrl.ShowEffectLottery(true);
                    GameDebug.Log("免费","MyDebug=");
                }
                else
                {
                    AnimationResCtrl.ShowEffectLottery();
                    GameDebug.Log("！免费","MyDebug=");
                }
            }
        }
    }
	
    #region ShipManufacture

    //增加
    void AirItemAdd(net_pb.PBItem Equip)
    {
        GetPlane();
    }

    //改变A/C值
    void AirOnACChanged(PBPlaneInfo info)
    {
        GetPlane();
    }

    //丢弃
    void AirItemDelete(int EquipId)
    {
        GetPlane();
    }

    //更新
    void ItemS2CUpdate(int itemId)
    {
        GetPlane();
    }

    /// <summary>
    /// 获取并选择建筑显示形式
    /// </summary>
    void GetPlane()
	{
		if(info == null)
		{
			return;
		}
		
		
        if (info.type != 9)
		{
			return;
		}

        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0)
		{
			//判断
			if(Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING,-1) == null)
			{
				cityTextObjMesh.InitBuildingState(true,info.type,info.id);
			}
			else
			{
				cityTextObjMesh.InitBuildingState(false,info.type,info.id);
			}
		}
		else
		{
			cityTextObjMesh.InitBuildingState(true,info.type,info.id);
		}
			
	}
	
	#endregion ShipManufacture
	
    #region 抽奖
    /// <summary>
    /// 玩家信息更新
    /// </summary>
    void UpdateRoleData()
    {
        if(info == null)
        {
            return;
        }

        //抽奖
        if (info.type == (int)BuildingType.LotteryBuilding)
        {
            if (!Singleton<Game>.Instance.RoleData.ContainsKey(107))
            {
                return;
            }
            if (Singleton<Game>.Instance.RoleData[107] == 0)
            {
                LotteryLocked = true;
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg2(64)))//测试基地达到级别发送解锁协议
                {
                    ShowCanUnlockEffectForLottery();
                }
            }
            else
            {
                if (LotteryLocked)
                {
                    LotteryLocked = false;
                    ShowUnlockEffectForLottery();
                }
            }
            ShowCanFreeLotteryEffect();
        }
    }

    /// <summary>
    /// The marker is created only once, although the prefab is loaded on every call.
    /// </summary>
    void ShowCanUnlockEffectForLottery()
    {
        GameObject unlockEffPrefab = GameAssetCache.LoadPrefab("WSParticleEffect/t_jiesuo", false, true, true) as GameObject;
        if (CanUnlockEffectForLottery == null)
        {
            CanUnlockEffectForLottery = NGUITools.AddChild(this.gameObject, unlockEffPrefab);
            CanUnlockEffectForLottery.transform.localPosition = new Vector3(10f, 0f, 0);
        }
    }

    void ShowUnlockEffectForLottery()
    {
        if (CanUnlockEffectForLottery != null)
        {
            GameObject.Destroy(CanUnlockEffectForLottery);
        }
        PlayUnlockEffect(true);
    }
    #endregion

    #region 制船信息
    /// <summary>
    /// A ship-factory event refreshes all three factory kinds; each check ignores plots of other
    /// types.
    /// </summary>
    void shipUpdate()
    {
        GetCCShip();
        GetBBShip();
        GetDDShip();
    }

    /// <summary>
    /// For an unlocked factory of this type, the button shows only when its build queue is idle.
    /// Locked factories are left untouched.
    /// </summary>
    void GetCCShip()
    {
        if (info != null && info.type != (int)BuildingType.CruiserShipFactory)
        {
            return;
        }

        if (GetIfUnlock() == false)
        {
            return;
        }

        if (Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_CCSHIP,-1) == null)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }

    }

    void GetBBShip()
    {
        if (info != null && info.type != (int)BuildingType.BattleshipFactory)
        {
            return;
        }
        if (GetIfUnlock() == false)
            return;
        if(Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP,-1) == null)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }

    }

    void GetDDShip()
    {
        if(info != null && info.type != (int)BuildingType.DestoryShipFactory)
        {
            return;
        }

        if (GetIfUnlock() == false)
            return;
        if(Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_DDSHIP,-1) == null)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }


    }
    #endregion

    #region 资源建筑的资源表现
    /// <summary>
    /// The resource wait limits are computed once, on the first frame. After that, each frame
    /// checks Quarry, OilRig and Villa while their state button is hidden and summary_time is set.
    /// Once the button is active the check stops until something hides it.
    /// </summary>
    void Update()
    {
        if (!isInitResValue)
        {
            initResValueTime();
            isInitResValue = true;
        }
        switch (info.type)
        {
            case (int)BuildingType.Quarry:
                if (cityTextObjMesh != null && !cityTextObjMesh.BuildingStateBtn.activeSelf && info.summary_time > 0)
                {
                    GetNstateButton();
                }
                break;
            case (int)BuildingType.OilRig:
                if (cityTextObjMesh != null && !cityTextObjMesh.BuildingStateBtn.activeSelf && info.summary_time > 0)
                {
                    GetOstateButton();
                }
                break;
            case (int)BuildingType.Villa:
                if (cityTextObjMesh != null && !cityTextObjMesh.BuildingStateBtn.activeSelf && info.summary_time > 0)
                {
                    GetPstateButton();
                }
                break;
        }
    }
    /// <summary>
    /// For each resource, a boost value divided by 3600 gives a rate, and the wait is the larger of
    /// limiteTime and cap / rate. Example: window 300, cap 1, rate 1/3600 gives 300/3600 &lt; 1, so
    /// the wait is 3600. A rate of 2 gives 600 &gt; 1, so the wait is 300. A zero rate divides to
    /// infinity, so the button never shows.
    /// </summary>
    void initResValueTime()
    {
        ExlRow Row = ExlDataMgr.GameConfig.GetRowById(99);
		if (Row != null)
		{
            limiteTime = float.Parse(Row.GetRowField(ExlField_GameConfig.Arg1).ToString());
            N_limite = float.Parse(Row.GetRowField(ExlField_GameConfig.Arg4).ToString());
            O_limite = float.Parse(Row.GetRowField(ExlField_GameConfig.Arg3).ToString());
            P_limite = float.Parse(Row.GetRowField(ExlField_GameConfig.Arg2).ToString());
		}

        float ORate = Game.RoleBoostsBufferMgr.CommonBufferBoosts(38)/3600f;
        float PRate = Game.RoleBoostsBufferMgr.CommonBufferBoosts(40)/3600f;
        float NRate =Game.RoleBoostsBufferMgr.CommonBufferBoosts(32)/3600f;	   

		if( PRate * limiteTime > P_limite)
		{
			curLimiteTime_P = limiteTime;
		}
		else
		{
			curLimiteTime_P = P_limite / PRate;
		}
		
		if( ORate * limiteTime > O_limite)
		{
			curLimiteTime_O = limiteTime;
		}
		else
		{
			curLimiteTime_O = O_limite / ORate;
		}
		if(NRate * limiteTime > N_limite)
		{
			curLimiteTime_N = limiteTime;
		}
		else
		{
			curLimiteTime_N = N_limite / NRate;
		}
    }
    /// <summary>
    /// 刷新资源建筑资源状态
    /// </summary>
    /// <param name="info"></param>
    public void updateResStateButton(S2CBuildingInfo info)
    {
        initResValueTime();
        if (this.info == null)
        {
            this.info = info;
        }
        else if (info.id == this.info.id)
        {
            this.info = info;
        }
        switch (this.info.type)
        {
            case (int)BuildingType.Quarry:
                if (cityTextObjMesh != null && !cityTextObjMesh.BuildingStateBtn.activeSelf && info.summary_time > 0)
                {
                    GetNstateButton();
                }
                break;
            case (int)BuildingType.OilRig:
                if (cityTextObjMesh != null && !cityTextObjMesh.BuildingStateBtn.activeSelf && info.summary_time > 0)
                {
                    GetOstateButton();
                }
                break;
            case (int)BuildingType.Villa:
                if (cityTextObjMesh != null && !cityTextObjMesh.BuildingStateBtn.activeSelf && info.summary_time > 0)
                {
                    GetPstateButton();
                }
                break;
        }
        isStartUpdate = true;
    }
    /// <summary>
    /// 重新计算时间
    /// </summary>
    public void reSetInfoTime()
    {
        info.summary_time = (int)(Game.GetServerTimeMs() / 1000);
    }
    /// <summary>
    /// 获取矿区资源奖励状态
    /// </summary>
    void GetNstateButton()
    {
        if (this.info == null || info.type != (int)BuildingType.Quarry || cityTextObjMesh == null)
        {
            return;
        }
        int time = (int)(Game.GetServerTimeMs() / 1000);
        if (time - this.info.summary_time >= curLimiteTime_N)
        {
            cityTextObjMesh.InitBuildingState(true, this.info.type, this.info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, this.info.type, this.info.id);
        }
    }
    /// <summary>
    /// 获取油井资源奖励状态
    /// </summary>
    void GetOstateButton()
    {
        if (this.info == null || info.type != (int)BuildingType.OilRig || cityTextObjMesh == null)
        {
            return;
        }
        int time = (int)(Game.GetServerTimeMs() / 1000);
        if (time - this.info.summary_time >= curLimiteTime_O)
        {
            cityTextObjMesh.InitBuildingState(true, this.info.type, this.info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, this.info.type, this.info.id);
        }
    }

    /// <summary>
    /// 获取别墅资源奖励状态
    /// </summary>
    void GetPstateButton()
    {
        if (this.info == null || info.type != (int)BuildingType.Villa || cityTextObjMesh == null)
        {
            return;
        }
        int time = (int)(Game.GetServerTimeMs() / 1000);
        if (time - this.info.summary_time >= curLimiteTime_P)
        {
            cityTextObjMesh.InitBuildingState(true, this.info.type, this.info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, this.info.type, this.info.id);
        }
    }

    #endregion
    /// <summary>
    /// 升级处理
    /// </summary>
    /// <param name="levelUp"></param>
    public void LevelUpProcess(bool levelUp)
    {
        if (_unlock == 0 || _is_empty)
        {
            cityTextObjMesh.InitUpgrede(false);
            return;
        }
        cityTextObjMesh.InitUpgrede(levelUp);
    }

/***************************科研*****************************/
    /// <summary>
    /// 是否处于研究状态
    /// </summary>
    /// <returns><c>true</c>, if reseach was juged, <c>false</c> otherwise.</returns>
    bool JugdeReseach()
    {
        if (Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE,-1) != null)
            return false;
        return Game.AcademyMgr.GetIfCanResearch();
    }

    /// <summary>
    /// 科研逻辑
    /// </summary>
    /// <param name="researchProcess">If set to <c>true</c> research process.</param>
    public void ReseachProcess(bool researchProcess)
    {
        if (info.type != 6)
        {
            return;
        }

        if (info.unlock == 0)
        {
            this.cityTextObjMesh.InitBuildingState(false, 0, this.info.id);
            return;
        }
        
        if (researchProcess 
			&& 
			Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE,-1) == null)
        {
            cityTextObjMesh.InitBuildingState(true, this.info.type, this.info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, 0, this.info.id);
        }
    }

/********************队列处理***************************/
    /// <summary>
    /// 生成队列:1.升级 2.科研 3.制船 4.船坞维修
    /// </summary>
    /// <param name="info"></param>
    public void ShowBuildingTimeList(PBQueueTimeInfo info)
    {
        if (cityBuildingTimeList != null)
        {

            if (info.type == 1)
            {
                if (int.Parse(info.args.values[0]) == this.ID)
                {
                    cityBuildingTimeList.gameObject.SetActive(true);
                    cityBuildingTimeList.InitTimeInfo(info);
                }
            }
            else if (info.type == 2)
            {
                if (Type == 6)
                {
                    cityBuildingTimeList.gameObject.SetActive(true);
                    cityBuildingTimeList.InitTimeInfo(info);
                }
            }
            else if (info.type == 7)
            {
                if (Type == 31)
                {
                    cityBuildingTimeList.gameObject.SetActive(true);
                    cityBuildingTimeList.InitTimeInfo(info);
                }
            }
            else if (info.type == 11)
            {
                if (Type == 32)
                {
                    cityBuildingTimeList.gameObject.SetActive(true);
                    cityBuildingTimeList.InitTimeInfo(info);
                }
            }
            else if (info.type == 12)
            {
                if (Type == 33)
                {
                    cityBuildingTimeList.gameObject.SetActive(true);
                    cityBuildingTimeList.InitTimeInfo(info);
                }
            }
            else if (info.type == 10)
            {
                if (Type == 2)
                {
                    cityBuildingTimeList.gameObject.SetActive(true);
                    cityBuildingTimeList.InitTimeInfo(info);
                }
            }
            else if (info.type == 9)
            {
                if (Type == 9)
                {
                    cityBuildingTimeList.gameObject.SetActive(true);
                    cityBuildingTimeList.InitTimeInfo(info);
                }
            }
            
        }
    }

    /****************************************
   * 以下是控制逻辑
   * *************************************/
    #region 控制逻辑
    void OnBuildingClicked()
    {
        if (!_canOnClicking)
        {
            return;
        }

        OnClickEffect();
    }


    /// <summary>
    /// Opens the blocking panel and closes the click gate. The effect id comes from the Building
    /// table for the three out-city resource types and from CitySpace for everything else. The
    /// effect hides after 0.15 seconds, but the callback below runs at once, in the same call.
    /// </summary>
    void OnClickEffect()
    {
        //显示屏蔽框
        BackPanel.Open();
        _canOnClicking = false;
        _InvokeBegin = true;
        int effectId = 0;
        if (Type == (int)(BuildingType.OilRig) || Type == (int)BuildingType.Quarry || Type == (int)BuildingType.Villa)
        {
            effectId = ExlField_Building.GetClickEffectId(Type);
        }
        else
        {
            effectId = ExlField_CitySpace.GetClickEffectId(this.ID);
        }
        //单击建筑后单击空地要删除特效不然切换特效在显示后在删除没办法开启新特效
        if(isLastSpace)
        {
            if (_clickEffectResMgr != null)
            {
                GameObject.Destroy(_clickEffectResMgr.gameObject);
                _clickEffectResMgr = null;
            }
            isLastSpace = false;
        }
        if (_clickEffectResMgr == null)
        {
            _clickEffectResMgr = ResourceAddMgr.AddRes(this.gameObject, effectId, 0);
        }
        else
        {
            _clickEffectResMgr.SetRes(effectId,0);
            _clickEffectResMgr.gameObject.SetActive(true);
        }
        Invoke("ClickEffectShow", 0.15f);
        this.OnClickEffectCallback();
    }

    //用于显示屏蔽框的时间大于特效时间
    void ClickEffectShow()
    {
        if(_clickEffectResMgr!=null)
        {
            _clickEffectResMgr.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// _InvokeBegin is cleared first. With the gate still closed from OnClickEffect, an unlocked
    /// plot always goes to CommonBuildingClicked. A locked plot either sends an unlock request, if
    /// the base level is high enough, or shows message -20012 with the required level; either way
    /// the gate reopens.
    /// </summary>
    void OnClickEffectCallback()
    {
        _InvokeBegin = false;
        if (info.unlock == 0)//该建筑物未解锁
        {
            BackPanel.Close();
            if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= this.needBaseLv)
            {
                GameSendMsg.C2SUnlockLand(this.info.id);
                LittleLoading.Open(5.0f);
                // When IsSelfControlByLv is true, the unlock is applied locally and city data is
                // re-checked without waiting for the server.
                if (Game.ClientControlMgr.IsSelfControlByLv())
                {
                    info.unlock = 1;
                    Game.MonitorMainCityData();
                }
                Game.C2CGuide();
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, Type, 1, needBaseLv);
            }
            _canOnClicking = true;
        }
        else if (!_canOnClicking && !_InvokeBegin)
        {
            _InvokeBegin = true;
            CommonBuildingClicked();
        }
        else
        {
            BackPanel.Close();
        }
    }

    /// <summary>
    /// Returns the AnimationRes on this object, adding one the first time if none exists.
    /// </summary>
    AnimationRes AnimationResCtrl
    {
        get
        {
            if (_AnimationRes == null)
            {
                _AnimationRes = this.gameObject.GetComponent<AnimationRes>();
            }

            if (_AnimationRes == null)
            {
                _AnimationRes = this.gameObject.AddComponent<AnimationRes>();
            }
            
            return _AnimationRes;

        }
    }
    /// <summary>
    /// Reopens the click gate and clears _InvokeBegin after the panel logic, so the next click is
    /// accepted.
    /// </summary>
    void CommonBuildingClicked()
    {
        CommonBuildingClickedProcess();
		if (_InvokeBegin)
		{
			_InvokeBegin = false;
		}
        
		
		if (!_canOnClicking)
		{
        _canOnClicking = true;
		}
        
    }

    private bool isLastBuilding = false;
    /// <summary>
    /// 建筑物点击后调用的，切换面板
    /// </summary>
    public void CommonBuildingClickedProcess()
    {
        // Marks the last click as a building click so the next empty-plot click destroys the stale
        // highlight.
        isLastBuilding = true;
        string audioName = ExlDataMgr.Building.GetField(info.type, ExlField_Building.ClickMusic).ToString();
        AudioClip ac = GameAssetCache.LoadAudioClip(audioName,false,true,true);
        if (ac != null)
        {
            BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(ac);
        }
        //活动建筑0
        if (info.type == (int)(BuildingType.RadioActivity))
        {
            this.gameObject.GetComponentInChildren<ActivityEnter>().EnterEvent();
            BackPanel.Close();
        }
        else if (info.type == (int)(BuildingType.Alliance))//联盟
        {
            if (Game.AlliancesMgr.AllianceState == false)
            {
                WorldUIMain.Instance.OpenMainFuncUIPanel("Prefabs/Alliance/AllianceJoinUI");

                if (Game.AlliancesMgr.AllianceState == false && Singleton<Game>.Instance.RoleData[101] == 0)
                {
                    GameObject o = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI",false,true,true) as GameObject;
                    GameObject t =NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, o);
                    t.GetComponent<AllianceJoinTipUI>().InitAllianceTipUI(true);
                }

            }
            else
            {
                WorldUIMain.Instance.OpenMainFuncUIPanel("Prefabs/Alliance/AllianceMainUI");
            }
            BackPanel.Close();
        }
        else if (info.type == (int)(BuildingType.GiftBuilding))//开启充值面板
        {
            this.gameObject.GetComponentInChildren<RewardUI>().GetReward();
            BackPanel.Close();
        }
		
		else if(info.type == (int)(BuildingType.AirShipDetailsBuilding))//显示飞艇信息
		{
            WorldUIMain.Instance.OpenUIWindow("Prefabs/FleetCard/FleetCardUI");
			BackPanel.Close();
		}
        else if (info.type == (int)BuildingType.LotteryBuilding)
        {
            BackPanel.Close();
            if (Singleton<Game>.Instance.RoleData[107] == 0)
            {
                int needLv = int.Parse(ExlField_GameConfig.GetArg2(64));
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= needLv)
                {
                    GameSendMsg.C2SUnlockLottery();
                }
                else
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, Type, 1, needLv);
                }
            }
            else
            {
                WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Lottery/LotteryUI");
                AudioClip ac2 = GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/LotteryBuilding",false,true,true);
                if (ac2 != null)
                {
                    BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(ac2);
                }
            }
        }else if (info.type == (int)(BuildingType.ResearchInstitute))
        {
            BackPanel.Close();
            
           Singleton<MessageTotalMgr>.Instance.PushMessage(-13115, false);
        }
        else
        {
            //升级中的中的建筑打开这个面板
            if (info.level == 1 && info.state == 2)
            {
                BackPanel.Close();
                BuildingInfo buildingInfo = new BuildingInfo();
                buildingInfo.BuildingName = ExlField_Building.GetBuildingName(info.type);
                buildingInfo.BuildingType = info.type;
                GameObject openUIWindow = WorldUIMain.Instance.OpenUIWindow("Prefabs/CityUI/BuildingRequirementUI ");
                if (openUIWindow == null)
                {
                    return;
                }
                openUIWindow.GetComponent<BuildRequirementUI>().Init(info, BuildingCreateOrUpgradeState.ENormal, buildingInfo);
                return;
            }
            if (cityBuildingDict != null)
            {
                GameObject btnPrefab = null;
                cityBuildingDict.TryGetValue((BuildingType)(info.type), out btnPrefab);
                if (btnPrefab != null)
                {
                    int GuildOpenLv = int.Parse(ExlField_GameConfig.GetArg1(79));//gameconfig中的配置
                    int BaseLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);

                    // A type 3 plot, while the base is at or below GameConfig 79 Arg1 and no
                    // alliance is joined, only shows the join tip and returns early.
                    if( info.type == 3 && BaseLv <= GuildOpenLv &&  Game.AlliancesMgr.AllianceState == false)
                    {
                        GameObject o = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI",false,true,true) as GameObject;
                        GameObject t =NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, o);
                        BackPanel.Close();
                        return;
                    }

                    GameObject commonUI = WorldUIMain.Instance.OpenCommonUIPanel(btnPrefab);
                    if (commonUI == null)
                    {
                        return;
                    }

                    // Types missing from this switch still open their panel, but no component Init
                    // is called.
                    switch ((BuildingType)(info.type)) //初始化建筑
                    {
                        case BuildingType.NuclearReactor:
                        case BuildingType.OilRig:
                        case BuildingType.PowerPlant:
                        case BuildingType.Villa:
                        case BuildingType.Quarry:
                            {
                                commonUI.GetComponent<ResourceBuildingMgr>().Init(info);
                                break;
                            }
                        case BuildingType.Radar:
                            {
                                commonUI.GetComponent<WatchTowerMain>().Init(info);
                                break;
                            }
                        case BuildingType.shipyard:
                            {
                                commonUI.GetComponent<DockyardUI>().Init(info);
                                break;
                            }
                        case BuildingType.WarshipLab:
                            {
                                commonUI.GetComponent<WarshipAcademyUI>().Init(info);
                                break;
                            }
                        case BuildingType.ImprovedLab:
                            {
                                commonUI.GetComponent<StrengthenAcademyUI>().Init(info);
                                break;
                            }
                        case BuildingType.Dock:
                            {
                                commonUI.GetComponent<DockUI>().Init(info);
                                break;
                            }
                        case BuildingType.ArtiDock:
                            {
                                commonUI.GetComponent<DockArtiUI>().Init(info);
                                break;
                            }
                        case BuildingType.Storehouse:
                            {
                                commonUI.GetComponent<StoreHouseUI>().InitStoreHouse(info);
                                break;
                            }
						case BuildingType.AircraftFactory:
                            {
								commonUI.GetComponent<AirPlaneUI>().Init(info);
                                break;
                            }
                        case BuildingType.Marketplace:
                            {
                                commonUI.GetComponent<MarketplaceUI>().InitMarketplace(info);
                                break;
                            }
                        case BuildingType.ArmTower:
                            {
                                commonUI.GetComponent<HallOfWarUI>().InitHallWarUI(info);
                                break;
                            }
                        case BuildingType.CVBase:
                            {
                                commonUI.GetComponent<CVBaseUI>().InitStrongholdUI(info);
                                break;
                            }
                        case BuildingType.BattleshipFactory:
                            {
                                commonUI.GetComponent<ShipFactoryUI>().Init(info);
                                break;
                            }
						case BuildingType.CruiserShipFactory:
							{
								commonUI.GetComponent<ShipFactoryUI>().Init(info);
                                break;
                            }
                        case BuildingType.DestoryShipFactory:
                            {
                                commonUI.GetComponent<ShipFactoryUI>().Init(info);
                                break;
                            }
                    }
                }
            }
        }
		//添加弱引导功能
		WorldUIMain.WeakGuideBuildingID = info.type;
		WorldUIMain.Instance.OpenWeakGuide();
    }

    /// <summary>
    /// Empty-plot clicks go through the same gate and blocking panel as building clicks. The
    /// highlight is recreated when the last click was on a building, and the callback runs at once.
    /// </summary>
    void OnSpaceClicked()
    {
        if (info != null && _canOnClicking)
        {
            _canOnClicking = false;
            BackPanel.Open();//显示屏蔽框
            
            
            int effectID = ExlField_CitySpace.GetClickEffectId(this.ID);
            //单击空地后单击建筑要删除特效不然切换特效在显示后在删除没办法开启新特效
            if(isLastBuilding)
            {
                if (_clickEffectResMgr != null)
                {
                    GameObject.Destroy(_clickEffectResMgr.gameObject);
                    _clickEffectResMgr = null;
                }
                isLastBuilding = false;
            }
            
            if (_clickEffectResMgr == null)
            {
                _clickEffectResMgr = ResourceAddMgr.AddRes(this.gameObject, effectID, 0);
            }
            else
            {
                _clickEffectResMgr.SetRes(effectID, 0);
                _clickEffectResMgr.gameObject.SetActive(true);
            }
            
            AudioClip ac = GameAssetCache.LoadAudioClip("MusicClient/anniu01",false,true,true);
            BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(ac);
            OnSpaceClickedEffectCallback();
            

        }

    }

    /// <summary>
    /// Hides the highlight straight away. A locked plot sends an unlock request, or shows message
    /// -120035 and moves the guide on during a guide. An unlocked plot goes to
    /// OnSpaceClickedProcess while the gate is still closed.
    /// </summary>
    void OnSpaceClickedEffectCallback()
    {

        if (_clickEffectResMgr != null)
        {
            _clickEffectResMgr.gameObject.SetActive(false);
        }

        if (info.unlock == 0)
        {
            BackPanel.Close();
            if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= this.needBaseLv)
            {
                GameSendMsg.C2SUnlockLand(this.info.id);
                LittleLoading.Open(5.0f);
                Game.C2CGuide();
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120035, false, 1, needBaseLv);
                if (UIGuideMgr.gettype() && UIGuideMgr.Instance != null)//在引导期间调取C2C9005
                {
                    Game.C2CGuide();
                }
            }
            _canOnClicking = true;
        }
        else if (!_canOnClicking)
        {
            OnSpaceClickedProcess();
        }
    }

    void OnSpaceClickedProcessCallback()
    {
    }

    private bool isLastSpace = false;
    /// <summary>
    /// 空地点击后调用的，切换面板
    /// </summary>
    public void OnSpaceClickedProcess()
    {
        BackPanel.Close();
        _canOnClicking = true;
        isLastSpace = true;
        GameObject cityListPanel = WorldUIMain.Instance.OpenUIWindow("Prefabs/CityUI/BuildingListUI");//打开建筑相关的面板
        if (cityListPanel == null)
        {
            return;
        }
        cityListPanel.GetComponentInChildren<CityBuildingListUIMgr>().Initial(spaceType,this.info.id);
    }

    /// <summary>
    /// 得到建筑对应的音效名字
    /// </summary>
    /// <returns>The audio clip name.</returns>
    /// <param name="buildType">Build type.</param>
    public string GetAudioClipName(int buildType)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(buildType);
        if (row == null)
        {
            return null;
        }
        return row.GetRowField(ExlField_Building.LevelMusic).ToString();
    }

    /// <summary>
    /// 根据音效的名字得到音效对象
    /// </summary>
    /// <param name="clipName">Clip name.</param>
    public AudioClip GetAudioClip(string clipName)
    {
        if (string.IsNullOrEmpty(clipName))
        {
            return null;
        }
        AudioClip clip = GameAssetCache.LoadAudioClip(clipName,false,true,true);
        return clip;
    }
    #endregion
}
