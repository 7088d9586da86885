/*
 * Runs a shipyard screen that lists the ships matching the opened building's type and shows
 * unlocked or locked detail panels for whichever ship is centered in a scrolling list. Init stores
 * the building record, fills WarShipList, totalShipList and Children in one pass, centers the
 * list, and builds the upgrade requirement panel. After that, centering events drive InitPlane and
 * arrow state, and the list items feed SetInfoShow. Game events subscribed in OnEnable and removed
 * in OnDisable refresh the list items, replace the cached building record, report counts and
 * toggle a guide finger. Two tab handlers switch between the ship panels and the upgrade panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipFactoryUI : MonoBehaviour
{
    /// <summary>
    /// Only SetGuide shows or hides this object, and a null reference makes SetGuide do nothing.
    /// </summary>
    public GameObject GuideFingerObj;

    //战船列表容器
    public GameObject WarShipListParents;

    //容器的滑动组件
    public UICenterOnChild uiCenterOnChild;

    //战船建造面板
    public GameObject ShipFactoryPanel;

    //建造面板背景
    public GameObject ShipFactoryPanelBg;

    //左右按钮面板
    public GameObject ShipFactoryArrowPanel;

    //升级面板
    public GameObject UpdatePanel;

    //左右战船按钮
    public GameObject LeftShipBtn;
    public GameObject RightShipBtn;

    //右侧未解锁面板的背景色相关
    public UISprite ShipListBg;
    public CVSortSpColor ShipListBgColor;
    public UITexture ShipListQuan;

    //战船解锁面板
    public ShipFactoryWarShipUnLock ShipUnLockPanel;

    //战船锁定面板
    public ShipFactoryWarShipLock ShipLockPanel;

    public GameObject ShipBottomAnchor;

    public GameObject UnlockBottomParent;
    public GameObject LockBottomParent;

    //面板居中的刷兵界面
    public GameObject CenterWarShipAtt;

    /// <summary>
    /// Entries 0 and 1 are both passed to ChangeRadioButton by the two tab handlers, so at least
    /// two entries are required.
    /// </summary>
    public GameObject[] Buttons;

	//是否初次加载
	[HideInInspector]
	public bool IfStartSetSlider = false;

	//时间bar
	[HideInInspector]
	public QueueTimeBuildList QueueTimeBottom;

    //提示面板的父节点
    public GameObject ShipDesPanel;

    //预制体目录
    private GameObject ListPrefab;

    //建筑升级 功能信息菜单
    private BuildingUpItemList buildingUpdateMgr;
    private GameObject BuildingUpdatePrefab;

    /// <summary>
    /// The building this screen was opened for. Its type picks which ship rows are listed and which
    /// guide quests are checked, and Instance_MainCityDataEvt replaces it with fresher data.
    /// </summary>
    private S2CBuildingInfo info;

    private GameObject NeedItem;

    /// <summary>
    /// Every list item InitWarShip created, in creation order; InitWarShip2 walks it to refresh
    /// each item.
    /// </summary>
    private List<GameObject> WarShipList = new List<GameObject>();
    /// <summary>
    /// The same items keyed 1..n by their position among the kept rows, so key k pairs with
    /// totalShipList[k-1]. Keys restart at 1 on each InitWarShip run and Dictionary.Add throws on a
    /// repeated key, so the dictionary must be empty beforehand.
    /// </summary>
    private Dictionary<int, GameObject> Children = new Dictionary<int, GameObject>();

	//用于判断当前战船是否需要刷新
	[HideInInspector]
	public bool shipRefresh = true;

    /// <summary>
    /// Together with shipRefresh, lets SetInfoShow skip rebuilding when the same ship id is shown
    /// again.
    /// </summary>
    private int curShipId;
    private bool curIsUnlock;

    /// <summary>
    /// Update counts this down in real time and clamps it at zero.
    /// </summary>
    private float springCountDown;

    //拖动列表是否停止，停止后条件判断并刷新界面
    [HideInInspector]
    public bool isSpringFinish;

    //能力值描述内容
    private string desTipTitle = string.Empty;
    private string desTipDes = string.Empty;

    // 能刷新的部队列表
    List<ShipFactoryList> totalShipList = new List<ShipFactoryList>();

    /// <summary>
    /// Set by JudgeGuide from the building type and quest state and cleared by CancleEffect;
    /// StartGuide does nothing while it is false.
    /// </summary>
    private bool CanGuide = false;

    /// <summary>
    /// Loads the prefabs that InitWarShip and InitUpdateRequirement instantiate, so Awake must run
    /// before Init.
    /// </summary>
    void Awake()
    {
        IfStartSetSlider = false;
        //装载预制件
		ListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Shipyard/ShipFactoryList");
        BuildingUpdatePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList");
        NeedItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItem");

        ShipListQuan.mainTexture = GameAssetCache.LoadTexture("Textures/City/CreateBuild/TY-gaizaochuanditu");

      }

    /// <summary>
    /// Each subscription here has a matching removal in OnDisable, and the pairs must stay matched
    /// or a disabled screen keeps getting events. InitWarShip2 at the end refreshes existing items;
    /// before Init the list is empty and the loop does nothing.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.AllTroopUpdate += InitWarShip2;
        Game.Instance.BarracksTroopUpdate += WarShipUpdate;
        Game.Instance.BarrackRealCount += ShowRealCount;
        Game.Instance.MainCityDataEvt += Instance_MainCityDataEvt;
        Game.Instance.MainCityDataEvt += BuildUpdate;

        uiCenterOnChild.onFinished += InitPlane;

        Game.Instance.MainMissionRespEvt += Refresh;
        Game.Instance.Guide += StartGuide;
        Game.Instance.CancleEffect += CancleEffect;
        InitWarShip2();
    }

    /// <summary>
    /// Finds the city building with the same id and swaps it in. If none matches, the old record
    /// stays, and before Init (info null) nothing happens.
    /// </summary>
    void Instance_MainCityDataEvt()
    {
        if (info != null)
        {
            foreach (S2CBuildingInfo bd in Game.CityMgr.MainCityInfo.building_info)
            {
                if (bd.id == info.id)
                {
                    info = bd; break;
                }
            }
        }
    }

    void OnDisable()
    {
        Game.Instance.AllTroopUpdate -= InitWarShip2;
        Game.Instance.BarracksTroopUpdate -= WarShipUpdate;
        Game.Instance.BarrackRealCount -= ShowRealCount;
        Game.Instance.MainCityDataEvt -= Instance_MainCityDataEvt;
        Game.Instance.MainCityDataEvt -= BuildUpdate;

        uiCenterOnChild.onFinished -= InitPlane;
        Game.Instance.MainMissionRespEvt -= Refresh;
        Game.Instance.Guide -= StartGuide;
        Game.Instance.CancleEffect -= CancleEffect;
    }

    /// <summary>
    /// Called when the centering scroll finishes. It clears isSpringFinish, which SetInfoShow sets
    /// again, and asks the centered item to load its info. It then shows both arrows and hides the
    /// left one at key 1 and the right one at key 5; if GetIndex returns -100, both stay visible.
    /// </summary>
    private void InitPlane()
    {
        isSpringFinish = false;
        uiCenterOnChild.centeredObject.GetComponent<ShipFactoryList>().GetInfo();

        LeftShipBtn.SetActive(true);
        RightShipBtn.SetActive(true);
        int index = 0;
        index = GetIndex();
        if (index == 1)
        {
            LeftShipBtn.SetActive(false);
        }
        if (index == 5)
        {
            RightShipBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Full open path. info is stored first because JudgeGuide reads it. It adds the title, builds
    /// the list with delayed centering allowed and no target ship, builds the upgrade panel, and
    /// opens the weak guide for this building type.
    /// </summary>
    public void Init(S2CBuildingInfo info)
    {
        this.info = info;
        JudgeGuide();
        //初始化
        GameObject uiTitlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle");
        CommonUITitle uiTitle = NGUITools.AddChild(this.gameObject, uiTitlePrefab).GetComponent<CommonUITitle>();
        uiTitle.Init(info);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("ShipyardUI"));

        InitWarShip(true, 0);
        InitUpdateRequirement();

        WorldUIMain.WeakGuideBuildingID = info.type;
        WorldUIMain.Instance.OpenWeakGuide();
    }

    //用于打开战船立即升级面板使用
    public void Init(S2CBuildingInfo info, bool isSetPos, int shipId)
    {
        // Unlike the other Init, this one skips JudgeGuide and the weak guide and passes the
        // caller's centering choice and target ship through.
        this.info = info;
        //初始化
        GameObject uiTitlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle");
        CommonUITitle uiTitle = NGUITools.AddChild(this.gameObject, uiTitlePrefab).GetComponent<CommonUITitle>();
        uiTitle.Init(info);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("ShipyardUI"));

        InitWarShip(isSetPos, shipId);
        InitUpdateRequirement();
    }

    /// <summary>
    /// Returns with nothing changed when the id is not positive, the building or troop record is
    /// missing, or the unlock panel is unassigned. Otherwise it builds the screen centered on the
    /// ship without the delay. It clicks upgrade at once and again after 2 seconds through Invoke.
    /// </summary>
    public void OpenUpgrade(int shipId, S2CBuildingInfo buildInfo)
    {
        //已是最高级的话或者不可用则不能开这个界面
        if (shipId <= 0
            || buildInfo == null)
        {
            return;
        }

        S2CTroopInfo barrackTroopInfo = Game.BarrackMgr.GetS2CTroopInfoById(shipId);
        if (barrackTroopInfo == null)
        {
            return;
        }

        if (ShipUnLockPanel == null)
        {
            return;
        }
        Init(buildInfo, false, shipId);
        ShipUnLockPanel.Init(barrackTroopInfo.id, barrackTroopInfo, true, true);
        ShipUnLockPanel.OnClickUpgrade();
        Invoke("OpenUpgradeOnclick", 2f);
    }

    /// <summary>
    /// Reached only through Invoke by its string name, so renaming it stops the delayed click
    /// without any compile error.
    /// </summary>
    void OpenUpgradeOnclick()
    {
        ShipUnLockPanel.OnClickUpgrade();
    }

    /// <summary>
    ///  初始化战船列表
    /// </summary>
    private void InitWarShip(bool isSetPos, int shipId)
    {
        // Counts only kept rows, so keys stay dense from 1 even when table rows are skipped.
        int childIndex = 0;
        for (int i = 0; i <= ExlDataMgr.Ship.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Ship.GetRowByIndex(i);
            // Rows for which GetRowByIndex gives null are passed over rather than stopping the
            // loop.
            if (row == null)
            {
                continue;
            }
            // Rows whose ShipId is above 15 are never listed.
            if ((int)row.GetRowField(ExlField_Ship.ShipId) > 15)
            {
                continue;
            }
            int type = int.Parse(row.GetRowField(ExlField_Ship.ShipType).ToString());
            // Building type 31, 32 or 33 keeps only rows with ShipType 1, 2 or 3 respectively. For
            // example, info.type 32 lists only ShipType 2 rows, and any other building type lists
            // nothing.
            if (info.type == 31 && type == 1)
            {
                childIndex++;
                GameObject newList = NGUITools.AddChild(WarShipListParents, ListPrefab);
                // The name uses the table index i rather than childIndex, so names can have gaps
                // where rows were skipped.
                newList.name = "ship" + i;
                
                //记录战船列表
                WarShipList.Add(newList);
                ShipFactoryList newShipList = newList.GetComponent<ShipFactoryList>();
                newShipList.InitWarShipList(row, this);
				
                totalShipList.Add(newShipList);
                
                Children.Add(childIndex, newList);
            }
            else if (info.type == 32 && type == 2)
            {
                childIndex++;
                GameObject newList = NGUITools.AddChild(WarShipListParents, ListPrefab);
                newList.name = "ship" + i;
                
                //记录战船列表
                WarShipList.Add(newList);
                ShipFactoryList newShipList = newList.GetComponent<ShipFactoryList>();
                newShipList.InitWarShipList(row, this);
				
                totalShipList.Add(newShipList);
				
                Children.Add(childIndex, newList);
            }
            else if (info.type == 33 && type == 3)
            {
                childIndex++;
                GameObject newList = NGUITools.AddChild(WarShipListParents, ListPrefab);
                newList.name = "ship" + i;
                
                //记录战船列表
                WarShipList.Add(newList);
                ShipFactoryList newShipList = newList.GetComponent<ShipFactoryList>();
                newShipList.InitWarShipList(row, this);
				
                totalShipList.Add(newShipList);
                
                Children.Add(childIndex, newList);
            }
			
        }
        WarShipListParents.SetActive(false);
        WarShipListParents.SetActive(true);
        WarShipListParents.gameObject.GetComponent<UITable>().Reposition();
        
        // GetInitIndexById returns a 0-based position, or 0 when the id is absent, and +1 turns it
        // into a Children key. The warShipId check rejects that fallback. For example, an id at
        // position 2 gives key 3 and matches totalShipList[2], while an unknown id gives key 1 and
        // fails unless the first ship has that id.
        int shipKey = GetInitIndexById(shipId) + 1;
        if (shipId > 0 && Children.ContainsKey(shipKey) && totalShipList[shipKey - 1].warShipId == shipId)
        {
            SetInitPosition(shipKey);
        }
        else if (isSetPos && !UIGuideMgr.gettype())
        {
            // When delayed centering is allowed and no guide is active, centering waits 0.05
            // seconds; otherwise it happens immediately.
            Invoke("InitPosition", 0.05f);
        }
        else
        {
            InitPosition();
        }
        
    }

    /// <summary>
    /// 初始化升级所需资源条数据
    /// </summary>
    private void InitUpdateRequirement()
    {
        // Each call adds a new child under UpdatePanel, so repeated calls stack panels.
        buildingUpdateMgr = NGUITools.AddChild(UpdatePanel, BuildingUpdatePrefab).GetComponent<BuildingUpItemList>();
        buildingUpdateMgr.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// 传值解锁和未解锁时的界面显示
    /// </summary>
    public void SetInfoShow(ExlRow line, S2CTroopInfo info, bool isUnlock, bool nextIsUnLock)
    {

        // curIsUnlock is recorded even when line is null; in that case only the two flags at the
        // end change.
        curIsUnlock = isUnlock;

        if (line != null)
        {
            int shipId = (int)line.GetRowField(ExlField_Ship.ShipId);
            //如果刷新过则重新刷新下面板不进行显示判断
            if (curShipId == shipId && !shipRefresh)
            {
                return;
            }
            curShipId = shipId;
            // An unlocked ship gets a background color from its ShipType and the unlock panel and
            // bottom bar. A locked ship gets the type 0 colors and the lock panel and bottom bar.
            if (isUnlock)
            {
                //通过表中的type值查看是什么兵种的底色
                int type = int.Parse(line.GetRowField(ExlField_Ship.ShipType).ToString());
                SetBgColor(type);

                ShipUnLockPanel.gameObject.SetActive(true);
                ShipLockPanel.gameObject.SetActive(false);

                UnlockBottomParent.SetActive(true);
                LockBottomParent.SetActive(false);

                ShipUnLockPanel.Init(curShipId, line, info, nextIsUnLock);

            }
            else
            {
                //锁定状态没有底色
                SetBgColor(0);

                ShipUnLockPanel.gameObject.SetActive(false);
                ShipLockPanel.gameObject.SetActive(true);

                UnlockBottomParent.SetActive(false);
                LockBottomParent.SetActive(true);

                ShipLockPanel.Init(curShipId, line, nextIsUnLock);
            }
        }
        // Clearing shipRefresh makes the next call for this ship a no-op, and isSpringFinish marks
        // that the panels now match the centered item.
        shipRefresh = false;
        isSpringFinish = true;
    }

    //通过不同的type值 变换底色
    public void SetBgColor(int type)
    {
        // Each type from 0 to 3 sets four colors: the list background, two CVSortSpColor colors
        // and the ring texture tint. Any other type leaves all colors as they were.
        if (type == 0)
        {
            ShipListBg.color = new Color(141.0f / 255.0f, 141.0f / 255.0f, 141.0f / 255.0f);
            ShipListBgColor.SetPinColor(new Color(99.0f / 255.0f, 99.0f / 255.0f, 99.0f / 255.0f));
            ShipListBgColor.SetDiColor(new Color(109.0f / 255.0f, 109.0f / 255.0f, 109.0f / 255.0f));
            ShipListQuan.color = new Color(0.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f);
        }
        else if (type == 1)
        {
            ShipListBg.color = new Color(144.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f);
            ShipListBgColor.SetPinColor(new Color(255.0f / 255.0f, 84.0f / 255.0f, 60.0f / 255.0f));
            ShipListBgColor.SetDiColor(new Color(188.0f / 255.0f, 30.0f / 255.0f, 30.0f / 255.0f));
            ShipListQuan.color = new Color(249.0f / 255.0f, 22.0f / 255.0f, 7.0f / 255.0f);
        }
        else if (type == 2)
        {
            ShipListBg.color = new Color(57.0f / 255.0f, 158.0f / 255.0f, 0.0f / 255.0f);
            ShipListBgColor.SetPinColor(new Color(135.0f / 255.0f, 255.0f / 255.0f, 88.0f / 255.0f));
            ShipListBgColor.SetDiColor(new Color(90.0f / 255.0f, 190.0f / 255.0f, 0.0f / 255.0f));
            ShipListQuan.color = new Color(40.0f / 255.0f, 227.0f / 23.0f, 5.0f / 255.0f);
        }
        else if (type == 3)
        {
            ShipListBg.color = new Color(170.0f / 255.0f, 110.0f / 255.0f, 0.0f / 255.0f);
            ShipListBgColor.SetPinColor(new Color(255.0f / 255.0f, 219.0f / 255.0f, 19.0f / 255.0f));
            ShipListBgColor.SetDiColor(new Color(210.0f / 255.0f, 140.0f / 255.0f, 0.0f / 255.0f));
            ShipListQuan.color = new Color(232.0f / 255.0f, 209.0f / 255.0f, 32.0f / 255.0f);
        }
    }

    /// <summary>
    /// 开启/关闭解锁战船提示窗口
    /// </summary>
    public void SetDesPanel(bool isActive, string shipName = "", string shipDes = "")
    {
        // The tip opens under ShipDesPanel at a fixed local offset; closing ignores the name and
        // description.
        if (isActive)
        {
            DesTipMgr.OnenTip(shipName, shipDes, ShipDesPanel, new Vector3(-41, 20, 0f));
            

        }
        else
        {
            DesTipMgr.CloseTip();
        }
    }

    /// <summary>
    /// 开启/关闭兵种克制提示
    /// </summary>
    /// <param name="isActive"></param>
    public void SetDesPanel_kezhi(bool isActive)
    {
        if (isActive)
        {
            DesTipMgr.OpenKezhiTip(ShipDesPanel, new Vector3(-41, 137.5f));
        }
        else
        {
            DesTipMgr.CloseTip_kezhi();
        }
    }

    /// <summary>
    /// 向左切换战船
    /// </summary>
    public void OnClickLeftBtn()
    {
        // Tries the key one step left, then two steps; if neither exists, nothing moves. A
        // GetIndex result of -100 matches no key, so the click does nothing then. A successful
        // CenterOn ends in InitPlane through onFinished.
        int index = GetIndex();
        if (Children.ContainsKey(index - 1))
        {
            uiCenterOnChild.CenterOn(Children[index - 1].transform);
        }
        else if (Children.ContainsKey(index - 2))
        {
            uiCenterOnChild.CenterOn(Children[index - 2].transform);
        }
    }

    /// <summary>
    /// 向右切换战船
    /// </summary>
    public void OnClickRightBtn()
    {
        // Mirrors OnClickLeftBtn toward higher keys.
        int index = GetIndex();
        if (Children.ContainsKey(index + 1))
        {
            uiCenterOnChild.CenterOn(Children[index + 1].transform);
        }
        else if (Children.ContainsKey(index + 2))
        {
            uiCenterOnChild.CenterOn(Children[index + 2].transform);
        }
    }

    /// <summary>
    /// 初始化位置
    /// </summary>
    private void InitPosition()
    {
        // Runs only when at least one item exists, so GetInitIndex returns a key from 1 to n here.
        // The item's background is set before centering.
        if (Children.ContainsKey(1))
        {
            int index = GetInitIndex();

            ShipFactoryList sl = Children[index].GetComponent<ShipFactoryList>();
            if (sl != null)
            {
                sl.SetBgColor();
            }
            uiCenterOnChild.CenterOn(Children[index].transform);

        }
    }

    /// <summary>
    /// 获取初始化索引
    /// </summary>
    private int GetInitIndex()
    {
        // Finds the first locked ship. If its unlock level check passes, its own key i+1 is
        // returned; otherwise the key of the ship before it (i) is returned, or 1 when it is the
        // first. For example, unlocked, unlocked, then locked with the check failing returns 2.
        // With every ship unlocked the loop ends at i == Count, the last key.
        int i = 0;
        for (; i < totalShipList.Count; i++)
        {
            //第一个未解锁的战船
            if (!ShipFactoryList.JudgeIsUnLock(totalShipList[i].warShipId))
            {
                //如果前一个未解锁战船是可以解锁的则展示未解锁战船，否则展示上一个解锁的战船
                if (ShipFactoryWarShipLock.CheckLevelIsOk(totalShipList[i].curShipUnlockId, totalShipList[i].warShipType))
                {
                    return i + 1;
                }
                else
                {
                    if (i == 0)
                    {
                        return (i + 1);
                    }
                    return i;
                }
            }
        }
        return i;
    }

    /// <summary>
    /// The 0-based position of the ship id, or 0 when absent, which equals the first ship's
    /// position, so callers must compare ids.
    /// </summary>
    private int GetInitIndexById(int shipId)
    {
        int i = 0;
        for (i = 0; i < totalShipList.Count; i++)
        {
            if (totalShipList[i].warShipId == shipId)
            {
                return i;
            }
        }
        return 0;
    }

    //设置初始位置
    public void SetInitPosition(int index)
    {
        if (Children.ContainsKey(index))
        {
            uiCenterOnChild.CenterOn(Children[index].transform);
        }
    }

    /// <summary>
    /// Compares each key from 0 to the parent's child count with the centered object. Key 0 never
    /// exists because keys start at 1. Returns -100 when nothing matches, for example when nothing
    /// is centered yet.
    /// </summary>
    private int GetIndex()
    {
        for (int i = 0; i <= WarShipListParents.transform.childCount; i++)
        {
            if (Children.ContainsKey(i) && Children[i] == uiCenterOnChild.centeredObject)
            {
                return i;
            }
        }
        return -100;
    }

    void Update()
    {
        if (springCountDown > 0)
        {
            springCountDown -= RealTime.deltaTime;
        }
        if (springCountDown < 0)
        {
            springCountDown = 0;
        }
    }

    /// <summary>
    /// Cancels any pending upgrade in the centered unlock panel, then shows the ship panels and
    /// hides the upgrade panel. The radio states it passes are the reverse of ClickUpGradeBtn's.
    /// </summary>
    public void ClickBattleShipBtn()
    {
        ShipBottomAnchor.SetActive(true);
        CenterWarShipAtt.SetActive(true);
        ShipFactoryWarShipUnLock worship = null;
        worship = CenterWarShipAtt.GetComponentInChildren<ShipFactoryWarShipUnLock>();
        if (worship != null)
        {
            CenterWarShipAtt.GetComponentInChildren<ShipFactoryWarShipUnLock>().OnClickCancelUpgrade();
        }

        //显示战船面板 关闭升级界面
        ShipFactoryPanel.gameObject.SetActive(true);
        ShipFactoryPanelBg.gameObject.SetActive(true);
        ShipFactoryArrowPanel.gameObject.SetActive(true);
        UpdatePanel.gameObject.SetActive(false);



        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1]);
    }

    /// <summary>
    /// The reverse of ClickBattleShipBtn; it also hides the weak guide that Init opened.
    /// </summary>
    public void ClickUpGradeBtn()
    {
        ShipBottomAnchor.SetActive(false);
        CenterWarShipAtt.SetActive(false);
        //关闭战船面板 显示升级界面
        ShipFactoryPanel.gameObject.SetActive(false);
        ShipFactoryPanelBg.gameObject.SetActive(false);
        ShipFactoryArrowPanel.gameObject.SetActive(false);
        UpdatePanel.gameObject.SetActive(true);

        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0]);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1]);
        WorldUIMain.Instance.HideWeakGuide();
        
    }

    /// <summary>
    /// Closes the loading indicator before refreshing every list item from barrack data.
    /// </summary>
    private void WarShipUpdate(S2CTroopInfo bInfo)
    {
        LittleLoading.Close();
        InitWarShip2();
    }

    /// <summary>
    /// A non-zero value is formatted into text 1345 and shown in a single-button box, or shown
    /// nowhere when CenterCityUI is null. A zero value pushes message -11006 instead.
    /// </summary>
    private void ShowRealCount(PBInt info)
    {
        MessageCase message = new MessageCase();
        string msgStr = string.Empty;

        //返回有数据就提示完成的数量
        if (info.value != 0)
        {
            msgStr = string.Format(ExlDataMgr.GetText(1345), GameCoinUtil.ToQianFenHaoString(info.value));
            GameObject uiFather = WorldUIMain.Instance.CenterCityUI;

            if (uiFather != null)
            {
                message.ShowSingleBtn(msgStr, uiFather);
            }
            
        }
        //返回没有数据就提示升级已完成
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-11006);
        }
    }

    private void InitWarShip2()
    {
        foreach (GameObject worhship in WarShipList)
        {
            ShipFactoryList shiplist = worhship.GetComponent<ShipFactoryList>();
            shiplist.InitS2CBarrackListInfo();
        }
    }


    private void BuildUpdate()
    {
    }

    public void SendToGuide()
    {
        Game.C2CGuide();
    }

    private void SetButton()
    {

    }

    /// <summary>
    /// Allows the guide only for building type 32 with quest 4003 unfinished, or type 33 with quest
    /// 4005 unfinished. Any other case leaves it off, and only the first Init runs this.
    /// </summary>
    private void JudgeGuide()
    {
        CanGuide = false;
        if (info.type == 32 && !Game.QuestMgr.IfFinishQuestById(4003))
        {
            CanGuide = true;
        } 
        
        if (info.type == 33 && !Game.QuestMgr.IfFinishQuestById(4005))
        {
            CanGuide = true;
        }
    }


    /// <summary>
    /// The mission payload is not read; any mission response just rechecks the guide.
    /// </summary>
    public void Refresh(S2CMissionInfo info)
    {
        StartGuide();
    }

    /// <summary>
    /// The checks run in order. The finger is hidden when the guide manager reports an exit or the
    /// upgrade detail window is open. It is shown once the quest that was unfinished in JudgeGuide
    /// has been completed. In every other case the finger stays as it was.
    /// </summary>
    private void StartGuide()
    {
        if (!CanGuide)
        {
            return;
        }

        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
        {
            SetGuide(false);
            return;
        }

        if (buildingUpdateMgr != null && buildingUpdateMgr.DetailWindow != null && buildingUpdateMgr.DetailWindow.activeSelf)
        {
            SetGuide(false);
            return;
        }
        if (info.type == 32 && Game.QuestMgr.IfFinishQuestById(4003))
        {
            SetGuide(true);
            return;
        }
        
        if (info.type == 33 && Game.QuestMgr.IfFinishQuestById(4005))
        {
            SetGuide(true);
            return;
        }
    }

    /// <summary>
    /// Turns the guide off until JudgeGuide runs again, which happens only in the first Init.
    /// </summary>
    private void CancleEffect()
    {
        CanGuide = false;
        SetGuide(false);
    }

    private void SetGuide(bool temp)
    {
        if (GuideFingerObj == null)
        {
            return;
        }

        GuideFingerObj.SetActive(temp);
    }
}
