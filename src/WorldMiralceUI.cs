/*
 * Shows the popup menu for the miracle world building. It displays the miracle's coordinates, the
 * holding alliance and player, and a set of action buttons. OnEnable reads the position,
 * subscribes to the land-change and state-change events, and plays a scale-in tween. InitMiracle
 * accepts only type-4 resources and stores the PBRss. It refreshes the header, then picks a
 * three-, four- or five-button layout from the state and the HideOrShowMgr flag. SetBt keeps a
 * pool of MiracleBtInfo buttons, which SetBtPos parents under the chosen layout's anchors. Button
 * actions go through MiracleBt, and most of them end by hiding the popup.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

/// <summary>
/// Unity's inspector does not serialize arrays of arrays, so each layout's anchor objects are
/// wrapped in this class.
/// </summary>
[System.Serializable]
public class BtType
{
    /// <summary>
    /// 按钮的引用
    /// </summary>
    public GameObject[] btType;
}


public class WorldMiralceUI : MonoBehaviour 
{
    //我的
    public GameObject InfoTitle;
    public UILabel AllianceName;
    public UILabel PlayerName;
    public UILabel MiraclePos;
    //ButtonCount等于五的时候取[2],等于四取[1],等于三取[0]
    public BtType[] AllBtContrl;
    /// <summary>
    /// One container per layout, indexed like AllBtContrl. InitMiracle activates only the one
    /// matching ButtonCount.
    /// </summary>
    public GameObject[] BtContrl;

    /// <summary>
    /// Pool of button instances, created lazily in SetBt. It only grows, and unused entries are
    /// hidden in SetBtPos.
    /// </summary>
    List<MiracleBtInfo> BtList;

    net_pb.PBRss _miracleInfo;
    //是不是我的联盟
    bool _IsMyAlline;
    //按钮数量
    private int BtLenth;

    /// <summary>
    /// Assigned in Start, so it refers to the last instance that started.
    /// </summary>
    public static WorldMiralceUI Single;
    //是否是竞猜
    public bool MiracleStrct;
  
    private GameObject _otherObjet;
	/// <summary>
	/// The id queried from HideOrShowMgr to decide between the larger and smaller button layouts.
	/// </summary>
	private const int UI_ID=10000;

    public GameObject _actionInfo;
    public GameObject _MiracleHistory;
    public GameObject _MiracleAction;
    public GameObject _MiracleName;
    public GameObject _stateInfo;
    public GameObject miracleBtInfo;

    string OtherPath = "UI Root/UICamera/WorldMainUIObj/AnchorCenterCity";

    private int miracleX;
    private int miracleY;

    /// <summary>
    /// The state shown by the last header refresh. ChangeState compares incoming states against it.
    /// OnDisable resets it to 0.
    /// </summary>
    private int JustMiracleState = 0;

    /// <summary>
    /// Static, so it is shared by every instance and survives the popup closing. It stays 0 until
    /// InitMiracle sees state 3 or 6. For other states it keeps its previous value.
    /// </summary>
    static int ButtonCount = 0;

    /// <summary>
    /// 此界面是否为显示状态
    /// </summary>
    private bool ifShow;

    public void miracleBt(MiracleBtnType mType)
    {
        MiracleBt(mType);
    }
	
    /// <summary>
    /// The prefab fields assigned in the inspector are overwritten here with the loaded prefab
    /// assets.
    /// </summary>
    void Start()
    {

        Single = this;

        _otherObjet = GameObject.Find(OtherPath);

        _MiracleHistory = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleHistoryUI");
        _MiracleAction = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleActioningUI");

    }

    public void MiracleBt(MiracleBtnType smType)
    {
        // The minimum-power gate runs before the action chain. On failure it shows a message with
        // the formatted minimum power and returns without hiding the popup.
        if (smType == MiracleBtnType.Btn_Reward)
        {
            long MinPower = (ExlField_BermudaAward.GetMinPower());
            long UsePower = Game.Instance.GetTotalPower();
            if (UsePower < MinPower)//超神条件 
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-16028, false, new object[] { GameCoinUtil.ToQianFenHaoString(MinPower) });
                return;
            }
        }

        if (smType == MiracleBtnType.Btn_Info)
        {
            if (MiracleStrct)
            {
                GameObject miracle = null;
                miracle = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Miracle/MiracleActioningUI");
                 miracle.GetComponent<MiracleActioningUI>().InitMiracleRss(_miracleInfo);
             }
            else
            {
                GameObject miracle = null;
                miracle = WorldUIMain.Instance.OpenUIWindow("Prefabs/Miracle/MiracleHistoryUI");
                miracle.GetComponent<MiracleHistoryUI>().InitVideoRss(_miracleInfo);
            }
        }
        else if (smType == MiracleBtnType.Btn_Honhor)
        {
            Game.MiracleMgr.IsOtherInfo = 0;
            GameObject miracle = null;
            miracle = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Miracle/MiracleDesNameUI");
        }
        else if (smType == MiracleBtnType.Btn_Explanation)
        {
            string tips = ExlDataMgr.GetText(7000);
            CommonMoreInfoUI.OpenCommonMoreInfoUI(tips, ExlDataMgr.GetText(7000));
        }
        else if (smType == MiracleBtnType.Btn_Defense)
        {
            // The alliance base level must be strictly above Arg1 of GameConfig row 53. With Arg1
            // = 10, level 10 is rejected and level 11 passes. Attack uses the same check and the
            // same OnWorldAttack call as defense.
            if (Game.CityMgr.BuildLevel(BuildingType.CVBase) <= int.Parse(ExlDataMgr.GameConfig.GetRowById(53).GetRowField(ExlField_GameConfig.Arg1).ToString()))//联盟堡垒是否达到等级要求
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-16024, false);
                return;
            }
            if (Game.AlliancesMgr.AllianceState)//有联盟判等级
            {
                WorldUIMain.Instance.OnWorldAttack(_miracleInfo, miracleX, miracleY);
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-15024, false);
            }
        }
        else if (smType == MiracleBtnType.Btn_Attack)
        {
            if(Game.CityMgr.BuildLevel(BuildingType.CVBase) <= int.Parse(ExlDataMgr.GameConfig.GetRowById(53).GetRowField(ExlField_GameConfig.Arg1).ToString()))//联盟堡垒是否达到等级要求
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-16024, false);
                return;
            }
            if (Game.AlliancesMgr.AllianceState)//有联盟判等级
            {
                WorldUIMain.Instance.OnWorldAttack(_miracleInfo, miracleX, miracleY);
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-15024, false);
            }
            
        }
        else if (smType == MiracleBtnType.Btn_Reward)//普通与竞猜共用
        {
            GameObject reward = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Miracle/MiracleRewardUI");
            MiracleReward worldMiracleReward = reward.GetComponent<MiracleReward>();
            // MiracleStrct must be copied before StartInit, because StartInit branches on it to
            // choose the server or local score path.
            worldMiracleReward.MiracleStrct = MiracleStrct;
            worldMiracleReward.StartInit();
        }
		
		// Reached only by actions that didn't return early. Deactivating triggers OnDisable, which
		// unsubscribes and plays the shrink tween.
		gameObject.SetActive(false);

    }

    /// <summary>
    /// Every enable subscribes once and every disable unsubscribes once, so the handlers don't
    /// stack up.
    /// </summary>
    void OnEnable()
    {
        miracleX = World.QijiPositionUnit.x;
        miracleY = World.QijiPositionUnit.y;

        MiraclePos.text = "(" + miracleX + "," + miracleY + ")";

        Game.Instance.S2CLandResChangeEvt += InitMiracle;
        Game.Instance.OnS2CMiracleChangeStateEvt += ChangeState;

        if (miracleBtInfo == null)
        {
            miracleBtInfo = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleBtInfo");
        }


        // Scales the popup from zero to full size each time it is shown.
        TweenScale Tween = UITweener.Begin<TweenScale>(gameObject);
        Tween.from = new Vector3(0f, 0f, 0f);
        Tween.to = new Vector3(1f, 1f, 1f);
        Tween.ResetToBeginning();
        Tween.Play();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CLandResChangeEvt -= InitMiracle;
        Game.Instance.OnS2CMiracleChangeStateEvt -= ChangeState;
        JustMiracleState = 0;
        TweenScale Tween = UITweener.Begin<TweenScale>(gameObject);
        Tween.from = new Vector3(1f, 1f, 1f);
        Tween.to = new Vector3(0f, 0f, 0f);
        Tween.ResetToBeginning();
        Tween.Play();
    }

    /// <summary>
    /// A null message is ignored. If the state differs from the one last shown, the popup closes;
    /// if it matches, only the header is refreshed.
    /// </summary>
    void ChangeState(PBRss pb=null)
    {
        if (pb != null)
        {
            _miracleInfo = pb;
            if (pb.state != JustMiracleState)
            {
                gameObject.SetActive(false);
            }
            else 
            InitMiracleQiuInfo();
        }
    }

    /// <summary>
    /// The pool is sized from AllBtContrl[2], the five-button layout. New buttons start under the
    /// first anchor of layout 0 and are moved in SetBtPos. Nothing happens if the MiracleBtInfo
    /// prefab is missing.
    /// </summary>
    void SetBt()
    {

        BtLenth = AllBtContrl[2].btType.Length;

        if(miracleBtInfo!=null)
        {
            if (BtList == null)
            {
                BtList = new List<MiracleBtInfo>();
                for (int i = 0; i < BtLenth;i++)
                {
                    MiracleBtInfo temp=NGUITools.AddChild(AllBtContrl[0].btType[0], miracleBtInfo).GetComponent<MiracleBtInfo>();
                    temp.InitRss(_miracleInfo);
                    temp.gameObject.SetActive(false);
                    
                    BtList.Add(temp);
                }
            }
            else
            {
                //判断是否需要生成脚本
                if (BtList.Count < BtLenth)
                {
                    int temp1 = BtLenth - BtList.Count;
                    for (int i = 0; i < temp1; i++)
                    {
                        MiracleBtInfo temp = NGUITools.AddChild(AllBtContrl[0].btType[0], miracleBtInfo).GetComponent<MiracleBtInfo>();
                        temp.InitRss(_miracleInfo);
                        temp.gameObject.SetActive(false);

                        BtList.Add(temp);
                    }
                }
            }
        // Every button is marked unused first, so SetBtPos can hide any it does not place in the
        // current layout.
        for (int i = 0; i < BtList.Count; i++)
        {
            BtList[i].InitRss(_miracleInfo);
            BtList[i].ifUse = false;
        }
            SetBtPos();
        }



    }

    public void InitMiracle(net_pb.PBRss miracleInfo = null)
    {
        // Only resources of type 4 are handled. Others, or a null message, are ignored and leave
        // the current display as it is.
        if (miracleInfo == null || miracleInfo.type != 4)
        {
            return;
        }
        _miracleInfo = miracleInfo;


        InitMiracleQiuInfo();

        ifShow = Game.HideOrShowMgr.GetIfShowByID(UI_ID);

        // State 3, the quiz phase, sets MiracleStrct and uses five buttons when shown, or four
        // otherwise. State 6, the barbarian phase, clears MiracleStrct and uses four or three. For
        // example, state 3 with ifShow true selects BtContrl[2] and AllBtContrl[2].
        if (_miracleInfo.state == 3)//竞猜的时候
        {
            MiracleStrct = true;
            if (ifShow)
            {
                BtContrl[2].gameObject.SetActive(true);
                BtContrl[0].gameObject.SetActive(false);
                BtContrl[1].gameObject.SetActive(false);
                ButtonCount = 5;
            }
            else
            {
                BtContrl[2].gameObject.SetActive(false);
                BtContrl[0].gameObject.SetActive(false);
                BtContrl[1].gameObject.SetActive(true);
                ButtonCount = 4;
            }
        }
        else if (_miracleInfo.state == 6)//野蛮人的时候
        {
            MiracleStrct = false;
            if (ifShow)
            {
                BtContrl[2].gameObject.SetActive(false);
                BtContrl[0].gameObject.SetActive(false);
                BtContrl[1].gameObject.SetActive(true);
                ButtonCount = 4;
            }
            else
            {
                BtContrl[2].gameObject.SetActive(false);
                BtContrl[0].gameObject.SetActive(true);
                BtContrl[1].gameObject.SetActive(false);
                ButtonCount = 3;
            }
           
        }
        SetBt();
    }

    //初始化联盟与玩家名显示
    private void InitMiracleQiuInfo()
    {
        // Records the state for ChangeState, then rebuilds the alliance and player header. With no
        // alliance, the header stays hidden. Names default to white, turn blue when the client's
        // title is 1, and are overridden for the client's own alliance. The player's own hold is
        // blue and another member's is qingseColor.
        if (_miracleInfo == null)
            return;
        JustMiracleState = _miracleInfo.state;

        if (InfoTitle.activeSelf)
        {
            InfoTitle.SetActive(false);
        }

        if (_miracleInfo.allianceId == 0)//没联盟只有玩家图标
        {
            
            if (InfoTitle.activeSelf)
            {
                InfoTitle.SetActive(false);
            }
        }
        else
        {
            if (!InfoTitle.activeSelf)
            {
                InfoTitle.SetActive(true);
            }
            AllianceName.color = MiracleMgr.whiteColor;
            PlayerName.color = MiracleMgr.whiteColor;
            if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)//皇帝的话
            {
                AllianceName.color = MiracleMgr.blueColor;
                PlayerName.color = MiracleMgr.blueColor;
            }

            if (_miracleInfo.allianceId == Game.AlliancesMgr.AllianceInfo.id)//这是我的联盟
            {
                if (_miracleInfo.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)//我得交自己
                {
                    AllianceName.color = MiracleMgr.blueColor;
                    PlayerName.color = MiracleMgr.blueColor;
                }
                else
                {
                    AllianceName.color = MiracleMgr.qingseColor;
                    PlayerName.color = MiracleMgr.qingseColor;
                }
            }

            // The tag is shown in parentheses before the alliance name only when it is not null.
            if (_miracleInfo.allianceTag != null)
            {
                AllianceName.text = "(" + _miracleInfo.allianceTag + ")" + _miracleInfo.allianceName;
            }
            else
            {
                AllianceName.text = _miracleInfo.allianceName;
            }
            PlayerName.text = _miracleInfo.roleName;
        }


        // Passed to each button in SetBtPos. Both ids are cast to int before comparing.
        if (_miracleInfo.allianceId == 0)
        {
            _IsMyAlline = false;
        }
        else if ((int)Game.AlliancesMgr.AllianceInfo.id == (int)_miracleInfo.allianceId)
        {
            _IsMyAlline = true;
        }
        else
        {
            _IsMyAlline = false;
        }
    }

    //设置按钮在UI上的位置
    public void SetBtPos()
    {
        if (BtList.Count == 0 || ButtonCount ==0)
            return;
        GameObject[] tempPostion = AllBtContrl[ButtonCount-3].btType;
        for (int i = 0; i < tempPostion.Length; i++)
        {
            BtList[i].ifShow = ifShow;
            BtList[i].gameObject.transform.parent = tempPostion[i].transform;
            BtList[i].gameObject.transform.localPosition = Vector3.zero;
            BtList[i].gameObject.SetActive(true);
            BtList[i].MiraleType = MiracleStrct;
            BtList[i].IsMyAlline = _IsMyAlline;
            BtList[i].SetBtnType(i);
            BtList[i].SetIcon();
            BtList[i].ifUse = true;
        }

        // Any pooled button not placed in the current layout is hidden.
        for (int i = 0; i < BtList.Count; i++)
        {

            if (!BtList[i].ifUse)
            {
                BtList[i].gameObject.SetActive(false);
            }

        }

    }


    /// <summary>
    /// Returns the sprite name for a button type, or null for any type not listed.
    /// </summary>
    public static string GetBtSp(MiracleBtnType BtSp)
    {
        string Sprite = null;
        if (BtSp == MiracleBtnType.Btn_Info)
        {
            Sprite = "SJ-buduixiangqing";
        }
        else if (BtSp == MiracleBtnType.Btn_Reward)
        {
            Sprite = "SJ-baimuda";
        }
        else if (BtSp == MiracleBtnType.Btn_Defense)
        {
            Sprite = "SJ-yuanjunzhiyuan";
        }
        else if (BtSp == MiracleBtnType.Btn_Attack)
        {
            Sprite = "SJ-gongji";
        }
        else if (BtSp == MiracleBtnType.Btn_Explanation)
        {
            Sprite = "SJ-shuoming";
        }
        else if (BtSp == MiracleBtnType.Btn_Honhor)
        {
            Sprite = "SJ-chenghao";
        }
        return Sprite;
    }

    /// <summary>
    /// Returns the localized label for a button type from fixed text ids, or null for any type not
    /// listed.
    /// </summary>
    public static string GetBtName(MiracleBtnType BtName)
    {
        string Name = null;
        if (BtName == MiracleBtnType.Btn_Info)
        {
            Name = ExlDataMgr.GetText(7001);
        }
        else if (BtName == MiracleBtnType.Btn_Reward)
        {
            Name = ExlDataMgr.GetText(7002);
        }
        else if (BtName == MiracleBtnType.Btn_Defense)
        {
            Name = ExlDataMgr.GetText(7003);
        }
        else if (BtName == MiracleBtnType.Btn_Attack)
        {
            Name = ExlDataMgr.GetText(7004);
        }
        else if (BtName == MiracleBtnType.Btn_Explanation)
        {
            Name = ExlDataMgr.GetText(7005);
        }
        else if (BtName == MiracleBtnType.Btn_Honhor)
        {
            Name = ExlDataMgr.GetText(2000214);
        }
        return Name;
    }


    /// <summary>
    /// Does not collect immediately. It plays the tween and lets the tween's finish callback call
    /// OnColler2.
    /// </summary>
    public void OnColler()
    {
        CloseWorldRes();
    }

    /// <summary>
    /// Shares the miracle's coordinates with fixed text 2000163, then hides the popup.
    /// </summary>
    public void ShareLand()
    {
        GameSendMsg.C2SShareLand(0, ExlDataMgr.GetText(2000163), 0, miracleX, miracleY);
        gameObject.SetActive(false);
    }

    public void OnColler2()
    {
        string resourceName = string.Empty;
        if (_miracleInfo != null)
        {
            resourceName = _miracleInfo.roleName;
            if (_miracleInfo.allianceId != 0)
            {
                resourceName = "(" + _miracleInfo.allianceTag + ")" + resourceName;
            }
            if (resourceName == string.Empty)
            {
                resourceName = ExlField_WorldBuilding.GetBuildingNameByType(_miracleInfo.type) + ExlDataMgr.GetText(2147) + _miracleInfo.level;
            }
        }

        // Opens the collect dialog for the miracle's coordinates, labelled with the same fixed
        // text used by ShareLand.
        WorldUIMain.Instance.OnCollect(miracleX, miracleY, ExlDataMgr.GetText(2000163));
    }

    private void CloseWorldRes()
    {
        TweenScale Tween = UITweener.Begin<TweenScale>(gameObject);
        // NGUI calls the method named in callWhenFinished on eventReceiver when the tween
        // finishes. Renaming OnColler2 would break this link silently.
        Tween.eventReceiver = gameObject;
        Tween.callWhenFinished = "OnColler2";
        Tween.PlayForward();
    }


   


}
