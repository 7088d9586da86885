/*
 * Builds a scrollable list of the player's warship formations so one can be chosen and sent on a
 * world-map march. Init or InitRally stores the target tile and the target owner ids, and picks a
 * march type. Both then call AddFormation, which adds one row per formation and sizes the
 * background. Each row is handed this component through InitSentFormation, and the chosen
 * formation is stored through SetFormationID. OnMarchGo sends the march request with the stored
 * type, coordinates and formation, then closes all windows.
 */
using UnityEngine;
using net_pb;

public class WorldArmSendFormationUI : MonoBehaviour
{
    public GameObject Parent;
    public UIScrollView FormationPanel;
    public UILabel AdditionCommond;
    public UILabel AddRallyCommond;
    public UISprite Bg;
    private PBRss myRss;
    private long roleId;
    private long userId;
    /// <summary>
    /// Formation sent by OnMarchGo; Awake starts it at 1 and only SetFormationID changes it.
    /// </summary>
    private int FormationID;
    [HideInInspector]
    public int pirateID;
    private GameObject FormationList;

    private int RallyTime;
    /// <summary>
    /// Init leaves this value as it was when the target type matches none of its branches.
    /// </summary>
    private WorldMarchEnum type = WorldMarchEnum.AttackLand;
    //行军地格所在的坐标
    [HideInInspector]
    public int xIndex = -1;
    [HideInInspector]
    public int yIndex = -1;
    void Awake()
    {
        FormationID = 1;
        // Loaded once here; AddFormation adds a copy of this prefab for each formation.
        FormationList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Dock/DockFormationlist",false,true,true);

        // A flag value of 1 asks the server about the first peace time; the FristPeaceTime event
        // handler can later overwrite the DockUI flag.
        if (Singleton<Game>.Instance.RoleData[(int)RoleDataType.PeaceTimeType] == 1)
        {
            GameSendMsg.C2SIsFristPeaceTime();
            DockUI.IsFristPeaceTime = true;
        }
        else
            DockUI.IsFristPeaceTime = false;
    }

    /// <summary>
    /// 判断城市是否处于保护状态
    /// </summary>
    bool IsCityInProtect()
    {
        foreach (PBBoostsLimitCount buff in Game.BufferMgr.BuffList)
        {
            if (buff.id == (int)BuffItemID.CityProtect)
            {
                long t = Game.GetServerTimeMs() / 1000;
                if (t < buff.end_time) return true;
            }
        }
        return false;
    }

	// Use this for initialization
	void Start ()
    {

	}

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // Paired with the removals in OnDisable, so a hidden panel no longer closes windows or
        // changes the peace-time flag.
        Singleton<Game>.Instance.MoveInWorld += FinishShow;
        Singleton<Game>.Instance.IsFristPeaceTime+=FristPeaceTime;
        
    }
    private void OnDisable()
    {
        Singleton<Game>.Instance.MoveInWorld-=FinishShow;
        Singleton<Game>.Instance.IsFristPeaceTime-=FristPeaceTime;
    }

    /// <summary>
    /// 是否和平时间
    /// </summary>
    /// <param name="index"></param>
    void FristPeaceTime(int index)
    {
        // True only when index is positive and the Dock level is below the config value, e.g.
        // index 1, level 4, config 5 gives true, while level 5 gives false.
        if (index > 0 && Game.CityMgr.BuildLevel(BuildingType.Dock) < int.Parse(ExlField_GameConfig.GetArg2(79).ToString()))
            DockUI.IsFristPeaceTime = true;
        else
            DockUI.IsFristPeaceTime = false;
    }

    void FinishShow()
    {
        WorldUIMain.Instance.CloseWindows(null);
    }


    /// <summary>
    /// 初始化部队管理的军团控件
    /// </summary>
    /// <param name="rss"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void Init(PBRss rss, int x, int y, int pirateid = 0, bool attack = false)
    {
        myRss = rss;
        xIndex = x;
        yIndex = y;
        pirateID = pirateid;
        // A null target means an empty tile; in that case roleId and userId are not copied and
        // keep their earlier values.
        if (rss == null)
        {
            type = WorldMarchEnum.OccupyLand;
        }
        else if (rss.type == (int)MapType.City)
        {
            type = WorldMarchEnum.AttackCity;
        }
        else if (rss.type == (int)MapType.Rally)
        {
            type = WorldMarchEnum.QijiRally;
        }
        else if (rss.type == (int)MapType.ConstantIgnore)
        {
            type = WorldMarchEnum.AttackLand;
        }
        else if (rss.type == 101)
        {
            type = WorldMarchEnum.LittleWonder;
        }
        else if (rss.type == (int)MapType.Pirate)  //pve
        {
            // The key joins the unit x and y as text, e.g. unit (12, 3) gives "Pirate123".
            PirateData data = Game.PirateMgr.GetADictionary("Pirate" + World.TransformLandToUnit(rss.point.x, rss.point.y).x
                + World.TransformLandToUnit(rss.point.x, rss.point.y).y);
            if (data == null)
                return;
            else
            {
                // Example: Level 3 and num 2 give 3 + 2 * 21 = 45.
                pirateID = data.Level + data.num * 21;
            }
            type = WorldMarchEnum.PVEAttack;
        }
        else if(rss.type>=((int)MapType.Wood)&&rss.type<=((int)MapType.Silver))
        {
            // Any type from Wood to Silver, inclusive, is a resource tile; the attack argument
            // picks attacking over occupying.
            type = attack?WorldMarchEnum.AttackRes : WorldMarchEnum.OccupyRes;
        }
        if (rss != null)
        {
            roleId = rss.roleId;
            userId = rss.userId;
        }
        AddFormation();
    }
    /// <summary>
    /// 初始化集结
    /// </summary>
    /// <param name="rss"></param>
    /// <param name="time"></param>
    /// <param name="type"></param>
    /// <param name="pirateid"></param>
    public void InitRally(PBRss rss, int time, WorldMarchEnum type,int pirateid = 0)
    {
        // Unlike Init, which stores x and y as given, the rally target's point is converted to
        // unit coordinates here.
        WorldUnit unit = World.TransformLandToUnit(rss.point.x, rss.point.y);
        xIndex = unit.x;
        yIndex = unit.y;
        pirateID = pirateid;
        this.type = type;
        RallyTime = time;
        roleId = rss.roleId;
        userId = rss.userId;
        if (type == WorldMarchEnum.PVERally )  //pve
        {
            PirateData data = Game.PirateMgr.GetADictionary("Pirate" + xIndex + yIndex);
            // If no pirate data is found, the pirateid argument is kept and the rally still goes
            // ahead.
            if (data != null)
                pirateID = data.Level + data.num * 21;
        }
        AddFormation();
    }

    /// <summary>
    /// 增加部队预览
    /// </summary>
    void AddFormation()
    {
        int i = 0;
        foreach (S2CWarShipFormation formation in Game.DockMgr.WarShipFormation)
        {
            // i counts rows, so row n sits at y = -162 * n and the final count sizes the
            // background.
            i++;
            GameObject go = NGUITools.AddChild(Parent, FormationList);
            go.transform.localPosition = new Vector3(0, -162 * i, 0);
            go.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            go.name = "formation" + formation.formationId;
            UIDragScrollView scrollView = go.GetComponent<UIDragScrollView>();
            scrollView.scrollView = FormationPanel;
            DockFormationlist list = go.GetComponent<DockFormationlist>();
            list.InitFormationList(formation, 0, true,true);
            list.InitSentFormation(this);
        }
        // Lets the scroll view lay the new rows out after they are added.
        FormationPanel.RepositionLate();

        AdditionCommond.text = ExlDataMgr.GetText((int)TextForMatType.TroopControl_TroopRegular);
        // The rally label is the text followed by the boost value for rally unlock.
        AddRallyCommond.text = ExlDataMgr.GetText((int)TextForMatType.TroopControl_TroopRegularJiJie) + Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)GameFuncEnum.CollectRallyUnlock);
        SetHeight(i);
    }

    /// <summary>
    /// 调整高度
    /// </summary>
    /// <param name="index"></param>
    void SetHeight(int index)
    {
        // A count of 0 or 1 gives 280, 2 gives 440, 3 gives 600, and 4 or more stops at 680.
        if (index == 1 || index == 0)
            Bg.height = 280;
        else if (index == 2)
            Bg.height = 440;
        else if (index == 3)
            Bg.height = 600;
        else
            Bg.height = 680;
    }

    public void SetFormationID(int id)
    {
        FormationID = id;
    }
    /// <summary>
    /// 发起行军
    /// </summary>
    public void OnMarchGo()
    {
        // Tile moves, small wonder and PVE marches send -1 as the owner ids; rally types also send
        // RallyTime; all other types send the stored roleId and userId.
        if (type == WorldMarchEnum.OccupyLand)  //坐标移动
        {
            GameSendMsg.C2SMarch(type, xIndex, yIndex, -1, -1, FormationID, pirateID);
        }
        else if (type == WorldMarchEnum.LittleWonder)  //小奇迹移动
        {
            GameSendMsg.C2SMarch(type, xIndex, yIndex, -1, -1, FormationID, pirateID);
        }
        else if (type == WorldMarchEnum.PVEAttack)  //pve
        {
            GameSendMsg.C2SMarch(type, xIndex, yIndex, -1, -1, FormationID, pirateID);
        }
        //集结时会一直显示按钮，当点击时发现不可使用就报提示语
        else if (type==WorldMarchEnum.QijiRally||type==WorldMarchEnum.PVERally||type==WorldMarchEnum.CityRally)
        {
            // QijiRally needs no alliance; PVERally and CityRally without an alliance only show an
            // error box and send no request.
            if (Game.AlliancesMgr.AllianceState == false && type != WorldMarchEnum.QijiRally)
            {
                global::ErrorBox.InitErrorBox(ExlDataMgr.GetText((int)TextForMatType.Text_No_League_Rally), false, false);
            }
            else
            {
                GameSendMsg.C2SMarch(type, xIndex, yIndex, roleId, userId, FormationID, pirateID, null, RallyTime);
            }
        }
        else
        {
            GameSendMsg.C2SMarch(type, xIndex, yIndex, roleId, userId, FormationID, pirateID);
        }
        // Runs in every branch, including after the error box.
        WorldUIMain.Instance.CloseAllWindows();
    }
}
