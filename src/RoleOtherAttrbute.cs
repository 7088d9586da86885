/*
 * Shows another player's profile, with name, avatar, power, kills, VIP badge, title, alliance,
 * block state and a table of stats and ranking rows, and offers actions such as tracking, alliance
 * invite, block, mail and hero view. InitOtherAttrbute stores the target ids, opens the loading
 * indicator and sends a request. The reply comes back through the Game event handlers attached in
 * OnEnable, so the component must be enabled when replies arrive. OtherRoleAttbrInfo caches the
 * reply in otherInfo and the two dictionaries, sets the labels and buttons, then builds the stats
 * table from them. Most button handlers read otherInfo, RoleId and UserId, so they depend on that
 * reply having been handled first.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
using System;

public class RoleOtherAttrbute : MonoBehaviour 
{
	public UILabel roleName;
	public UITexture RoleImg;
	public UILabel allianceName;
	public UILabel powerLab;	
	public UILabel killsLab;
	public UISprite VipLvOneLab;
	public UISprite VipLvTwoLab;
	
	public UIButton SetTitleBtn;
	public UITexture TitleIcon;
	
	public UIButton TrackBtn;
	public UIButton goAllianceBtn;
	public UIButton InviteAllianceBtn;	
	public UIButton BlockBtn;
	public UIButton CancelBlockBtn;

	public GameObject RoleOtherStatsParents;
	public GameObject StateTitle;
	public GameObject RankTitle;

	/// <summary>
	/// Set when RoleId is found in the friend manager's block list while a reply is handled; it
	/// picks which of BlockBtn and CancelBlockBtn is shown.
	/// </summary>
	private bool isBlock = false;
	private string AllianceTag = string.Empty;
	private long AllianceId; 
	private int CityId;

	/// <summary>
	/// Flags passed to InitOtherAttrbute and read only when the reply arrives, to decide whether
	/// goAllianceBtn and TrackBtn are shown.
	/// </summary>
	private bool _isActiveAllianceBtn = true;
	private bool _isShowTrackBtn = true;
	
	/// <summary>
	/// Last reply from the server. It is null until OtherRoleAttbrInfo runs, and the invite, block,
	/// mail and title handlers read it.
	/// </summary>
	private S2COtherAttbrInfo otherInfo;

    private GameObject Prefab;
    private int power = 0;
	/// <summary>
	/// Role data keyed by type. InitRoleAttrbuteList reads keys 1, 2 and 9 to 12 for derived rows,
	/// and the row's StatsID for the others.
	/// </summary>
	private Dictionary<int ,long > _OtherRoleData = new Dictionary<int, long>();
    /// <summary>
    /// Ranking values keyed by StatsID, filled from the reply's rankings and read by
    /// InitOtherRanking.
    /// </summary>
    private Dictionary<int, int> _OtherRolePower = new Dictionary<int, int>();

    private long UserId;
    private long RoleId;
	private string RoleAvatar;
	private PBRss _curRes;//玩家资源信息

	//头衔
    private int TitleId;
    private string titleName;
    private string titleInfo;

    public Dictionary<int, long> OtherRoleData
    {
        set { _OtherRoleData = value; }
        get { return _OtherRoleData; }
    }
    public Dictionary<int, int> OtherRolePower
    {
        set { _OtherRolePower = value; }
        get { return _OtherRolePower; }
    }
    /// <summary>
    /// Starts a profile load: stores the flags and ids, opens the loading indicator with 10f and
    /// asks the server for the role's data. OtherRoleAttbrInfo handles the reply.
    /// </summary>
    public void InitOtherAttrbute(long roleId, long userId, bool isActiveAllianceBtn = true, bool isShowTrackBtn = true)
    {
		_isActiveAllianceBtn = isActiveAllianceBtn;
		_isShowTrackBtn = isShowTrackBtn;
        UserId = userId;
        RoleId = roleId;
		LittleLoading.Open (10f);
        GameSendMsg.GetOtherRoleBoosts(userId, roleId);
    }
    void Awake()
    {
        // Row prefab loaded once here and cloned for each row that InitRoleStats adds.
        Prefab = (GameObject)(GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListOther", false, true,true));
    }
	void OnEnable()
    {
		// Handlers are attached only while enabled and are detached in OnDisable, so replies that
		// arrive while the object is inactive are not handled here.
		Singleton<Game>.Instance.OtherRoleDateInfo += OtherRoleAttbrInfo;
        Singleton<Game>.Instance.OtherRoleHeroInfo += HeroInfo;
        Singleton<Game>.Instance.OtherAllianceInfo += OtherAllianceInfo;
        Singleton<Game>.Instance.AllianceSentListResp += SendInviteCallback;
        Singleton<Game>.Instance.FriendBlockAdd += AddBlockSuccess;
        Singleton<Game>.Instance.FriendBlockDelete += DeleteBlockSuccess;
        Singleton<Game>.Instance.SetTitleSuccess += TitleChangeSuccess;
    }
    void OnDisable()
    {
		Singleton<Game>.Instance.OtherRoleDateInfo -= OtherRoleAttbrInfo;
        Singleton<Game>.Instance.OtherRoleHeroInfo -= HeroInfo;
        Singleton<Game>.Instance.OtherAllianceInfo -= OtherAllianceInfo;
        Singleton<Game>.Instance.AllianceSentListResp -= SendInviteCallback;
        Singleton<Game>.Instance.FriendBlockAdd -= AddBlockSuccess;
        Singleton<Game>.Instance.FriendBlockDelete -= DeleteBlockSuccess;
        Singleton<Game>.Instance.SetTitleSuccess -= TitleChangeSuccess;
    }
	#region 屏蔽成功

	/// <summary>
	/// Called after a block request succeeds; it swaps the block button for the cancel button, and
	/// DeleteBlockSuccess does the reverse.
	/// </summary>
	private void AddBlockSuccess(S2CFriendBlock info)
    {
        BlockBtn.gameObject.SetActive(false);
        CancelBlockBtn.gameObject.SetActive(true);
    }

    private void DeleteBlockSuccess(long roleId)
    {
        BlockBtn.gameObject.SetActive(true);
        CancelBlockBtn.gameObject.SetActive(false);
    }

	#endregion
	#region 邀请返回消息

	private void SendInviteCallback()
    {

    }
#endregion
    #region 初始化输入信息
    /// <summary>
    /// Merges into the existing dictionary. Reply entries overwrite values of the same type and add
    /// new ones, while types absent from the reply keep their earlier value.
    /// </summary>
    private void RoleDataDictionary(List<PBRoleData> otherRoleData)
    {
        foreach (PBRoleData datas in otherRoleData)
        {
            if (_OtherRoleData.ContainsKey(datas.type))
            {
                _OtherRoleData[datas.type] = datas.data;
            }
            else
            {
                _OtherRoleData.Add(datas.type, datas.data);
            }
        }

    }
    private void RolePowerDictionary(List<PBIntKeyValue> OPower)
    {
        foreach (PBIntKeyValue key in OPower)
        {
            if (_OtherRolePower.ContainsKey(key.key))
            {
                _OtherRolePower[key.key] = key.value;
            }
            else
            {
                _OtherRolePower.Add(key.key, key.value);
            }
        }
    }
    #endregion
    #region  头衔
    /// <summary>
    /// Hides the set button and icon first, then lets TitleChangeSuccess show them again. With the
    /// client's title at 1 and titleId 0, only the set button ends up visible. With the client's
    /// title not 1 and titleId 0, nothing is shown.
    /// </summary>
    void InitTitle(int titleId)
    {
        TitleId = titleId;
        SetTitleBtn.gameObject.SetActive(false);
        if (TitleIcon != null)
        {
            TitleIcon.gameObject.SetActive(false);
        }
        if (titleId == 0 && Singleton<Game>.Instance.ClientRoleInfo.title == 1)
        {
            TitleChangeSuccess(0);

        }
        else if (titleId != 0 && Singleton<Game>.Instance.ClientRoleInfo.title == 1)
        {
            TitleChangeSuccess(titleId);

        }
        else if (titleId != 0)
        {
            TitleChangeSuccess(titleId);
         
        }
    }
    /// <summary>
    /// Also the SetTitleSuccess handler. When the client's title is 1 the set button is shown. Any
    /// nonzero titleId then shows the icon and loads its name, info text and texture, so the button
    /// and icon can be visible together.
    /// </summary>
    void TitleChangeSuccess(int titleId)
    {
        if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
        {
            this.SetTitleBtn.gameObject.SetActive(true);
            if (TitleIcon != null)
            {
                this.TitleIcon.gameObject.SetActive(false);
            }
        }
        if (titleId != 0)
        {
            if (TitleIcon != null)
            {
                TitleIcon.gameObject.SetActive(true);
            }
            titleName = ExlField_Title.GetTitleName(titleId);
            titleInfo = ExlField_Title.GetTitleInfo(titleId);
            string url = ExlField_Title.GetRes(titleId);
            if (TitleIcon != null)
            {
                TitleIcon.mainTexture = (Texture)GameAssetCache.LoadTexture(url, false, true, true);
            }
        }
    }
    #endregion
    #region 联盟简介

    /// <summary>
    /// Reply to ClickAlliance: closes the loading indicator that ClickAlliance opened and passes
    /// the alliance data to a newly opened information window.
    /// </summary>
    void OtherAllianceInfo(PBAlliance otherAInfo)
    {
        LittleLoading.Close();
        //开启联盟简介界面
        GameObject allianceInformationObj = WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceInformation", false);
        AllianceInformation allianceInformation = allianceInformationObj.GetComponent<AllianceInformation>();
        allianceInformation.InitAllianceInfo(otherAInfo, 1);
    }
    #endregion
    #region 英雄
    /// <summary>
    /// Reply to ClickHeroBtn. If the panel fails to open, loading is closed and nothing else
    /// happens.
    /// </summary>
    void HeroInfo(S2CHeroInfo OHeroInfo)
    {
        LittleLoading.Close();
        GameObject heroObj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/RoleAttrbutePrefab/RoleOtherHero", 0);
        if (heroObj == null)
        {
            return;
        }
        RoleOtherHero roleOhero = heroObj.GetComponent<RoleOtherHero>();
        roleOhero.InitHero(OHeroInfo);
    }
    #endregion
    #region 属性记录
    /// <summary>
    /// Main reply handler. The dictionaries are filled before InitRoleAttrbute because the stats
    /// rows read them. RoleId must already be set by InitOtherAttrbute for the block-list match.
    /// </summary>
    void OtherRoleAttbrInfo(S2COtherAttbrInfo otherInfo)
    {
        this.otherInfo = otherInfo;
        InitTitle(otherInfo.title);
        RoleDataDictionary(otherInfo.role_datas);
        RolePowerDictionary(otherInfo.rankings);
		RoleAvatar = otherInfo.avatar;
        string str = "Textures/HeadIcons/" + otherInfo.avatar;
        RoleImg.mainTexture = GameAssetCache.LoadTexture(str, false, true, true);
        roleName.text = otherInfo.name;
		power = otherInfo.power;
		powerLab.text = GameCoinUtil.ToQianFenHaoString(otherInfo.power);
        killsLab.text = GameCoinUtil.ToQianFenHaoString(otherInfo.kills);
		SetVipLv (otherInfo.vip_level);
 		CityId = otherInfo.countryId;

 		AllianceId = otherInfo.allianceInd;
		// Stops at the first entry whose roleId matches RoleId.
		foreach(S2CFriendBlock block in Game.FriendMgr.BlockList)
		{
			if(block.roleId == RoleId)
			{
				isBlock = true;
				break;

			}
		}
		if (isBlock) 
		{
			BlockBtn.gameObject.SetActive(false);
			CancelBlockBtn.gameObject.SetActive(true);
		} 
		else 
		{
			BlockBtn.gameObject.SetActive(true);
			CancelBlockBtn.gameObject.SetActive(false);
		}

		if (_isShowTrackBtn) 
		{
			TrackBtn.gameObject.SetActive (true);
		} 
		else 
		{
			TrackBtn.gameObject.SetActive (false);
		}
		// A nonzero alliance id means the role is in an alliance: the invite button is hidden and
		// the name reads like "(ABC)Wolves" for tag ABC and name Wolves. With id 0 the name is
		// cleared and only the invite button shows.
		if (AllianceId != 0) 
		{
			InviteAllianceBtn.gameObject.SetActive (false);
			AllianceTag = otherInfo.allianceTag;
			allianceName.text = "(" + AllianceTag + ")" + otherInfo.allianceName;

			if (_isActiveAllianceBtn) 
			{
				goAllianceBtn.gameObject.SetActive (true);
			} 
			else 
			{
				goAllianceBtn.gameObject.SetActive (false);
			}
		} 
        else
        {
            this.allianceName.text = string.Empty;
            goAllianceBtn.gameObject.SetActive(false);
            InviteAllianceBtn.gameObject.SetActive(true);
        }

		InitRoleAttrbute ();
		LittleLoading.Close ();
    }

    /// <summary>
    /// Levels below 10 use the single sprite, named VIP-1 to VIP-9; at level 0 or lower it is shown
    /// with its previous sprite name. Levels 10 and up show only VipLvTwoLab, whose sprite is not
    /// set here.
    /// </summary>
    void SetVipLv(int lv)
    {
        if (lv < 10)
        {
            VipLvOneLab.gameObject.SetActive(true);
            VipLvTwoLab.gameObject.SetActive(false);
            switch (lv)
            {

                case 1:
                    VipLvOneLab.spriteName = "VIP-1";
                    break;
                case 2:
                    VipLvOneLab.spriteName = "VIP-2";
                    break;
                case 3:
                    VipLvOneLab.spriteName = "VIP-3";
                    break;
                case 4:
                    VipLvOneLab.spriteName = "VIP-4";
                    break;
                case 5:
                    VipLvOneLab.spriteName = "VIP-5";
                    break;
                case 6:
                    VipLvOneLab.spriteName = "VIP-6";
                    break;
                case 7:
                    VipLvOneLab.spriteName = "VIP-7";
                    break;
                case 8:
                    VipLvOneLab.spriteName = "VIP-8";
                    break;
                case 9:
                    VipLvOneLab.spriteName = "VIP-9";
                    break;
               
            }
        }
        else
        {
            VipLvOneLab.gameObject.SetActive(false);
            VipLvTwoLab.gameObject.SetActive(true);
        }
    }

    public void SetTitleName()
    {
        // Marks the miracle manager as working on another role, then stores this reply and role id
        // on it after opening the change window.
        Game.MiracleMgr.IsOtherInfo = 1;
        GameObject MiraleChangeNewObj = WorldUIMain.Instance.OpenWindows("Prefabs/Miracle/MiracleChangeUI", false);
        Game.MiracleMgr.OtherInfo = this.otherInfo;
        Game.MiracleMgr.OtherInfoRoleId = this.RoleId;
    }

    public void OnClickDown()
    {
        // Pressing shows a tip with the title name and info, placed 75 units below the icon;
        // releasing calls OnClickUp, which closes it.
        DesTipMgr.OnenTip(this.titleName, this.titleInfo, this.TitleIcon.gameObject, new Vector3(0, -75, 0), true, true);
    }
    public void OnClickUp()
    {
        DesTipMgr.CloseTip();
    }
    #endregion
	#region 按钮事件

	public void OnTrack() 
	{
        // Tracking needs the building with id 4 from the city manager to be unlocked. Otherwise a
        // message is pushed and no request is sent.
        net_pb.S2CBuildingInfo wallBuildingInfo = Game.CityMgr.GetBuildingInfoById(4);
        if (wallBuildingInfo.unlock == 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120036, false);
            return;
        }

        GameSendMsg.C2SAddTrackingPosRoleId (2, 0, 0, RoleId);
	}

	public void ClickAlliance()
    {
		// The reply arrives through OtherAllianceInfo, which closes this loading indicator.
		GameSendMsg.AllianceShowOtherInfo (AllianceId, CityId);
		LittleLoading.Open (10f);
    }

	public void OnClickInviteAllianceBtn()
	{
		// Inviting needs the client to be in an alliance and to hold rank 3 or above. The invite
		// payload is built from the cached reply.
		if (!Game.AlliancesMgr.AllianceState)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-15024);
			return;
		}
		if (Game.AlliancesMgr.SelfRank < 3)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-15010);//"你没有邀请权限"
			return;
		}

		PBPlayerInfo pBPlayerInfo = new PBPlayerInfo();
		pBPlayerInfo.user_id = UserId;
		pBPlayerInfo.role_id = RoleId;
		pBPlayerInfo.role_name = otherInfo.name;
		pBPlayerInfo.avatar = otherInfo.avatar;
		pBPlayerInfo.alliance_id = otherInfo.allianceInd;
		pBPlayerInfo.alliance_name = otherInfo.allianceName;
		pBPlayerInfo.alliance_tag = otherInfo.allianceTag;
		pBPlayerInfo.kills = otherInfo.kills;
		pBPlayerInfo.apply_time = 0;

		GameSendMsg.C2SAllianceOperate(2, RoleId, "0", string.Empty, pBPlayerInfo, otherInfo.name, null);
	}

	public void ClickBlock(){
		MessageCase message = new MessageCase();
		// Asks for confirmation with text 1801, formatted with the role's name. ClickOK sends the
		// block request, and AddBlockSuccess updates the buttons when it succeeds.
		message.Show (string.Format (ExlDataMgr.GetText (1801), otherInfo.name), WorldUIMain.Instance.CenterCityUI, ClickOK);
	}

	public void ClickCancelBlock(){
		MessageCase message = new MessageCase();
		message.Show (string.Format (ExlDataMgr.GetText (1870), otherInfo.name), WorldUIMain.Instance.CenterCityUI , ClickOK2);
	}

	private void ClickOK(System.Object obj)
	{
		GameSendMsg.C2SFriendBlock (RoleId, otherInfo.name, otherInfo.allianceTag, otherInfo.avatar, power);
	}
	private void ClickOK2(System.Object obj)
	{
		GameSendMsg.C2SFriendUnblock (RoleId);
	}

	private void ClickManageBtn()
	{
		// On the client's own profile, only a single-button message is shown. Any other role opens
		// the friend management window with the cached name, avatar, power and tag.
		if (RoleId.Equals (Singleton<Game>.Instance.ClientRoleInfo.role_id)) 
		{
			MessageCase message = new MessageCase();
			message.ShowSingleBtn(ExlDataMgr.GetText(1581));
		} 
		else
		{
			GameObject chatFriendManageObj = WorldUIMain.Instance.OpenWindows("Prefabs/Chat/ChatFriendManage", false);
			ChatFriendManage chatFriendManage = chatFriendManageObj.GetComponent<ChatFriendManage>();
			chatFriendManage.Init(RoleId, UserId, roleName.text, RoleAvatar, power, AllianceTag);
		}
	}
    /// <summary>
    /// 点击更改名字
    /// </summary>
    public void OnClickEditNaBtn()
    {
        // Renaming applies only to the client's own role; any other role returns at once.
        if(this.RoleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            return;
        }
        GameObject obj = WorldUIMain.Instance.OpenUIWindow("Prefabs/Base/StrongholdChangeName", 0);
        if (obj == null)
        {
            return;
        }
        StrongholdChangeName changeName = obj.GetComponent<StrongholdChangeName>();
        changeName.StrongholdUI = this.gameObject;
    }
    void ClickHeroBtn()
    {
		LittleLoading.Open (10f);
        GameSendMsg.GetOtherRoleHeroInfo(UserId, RoleId);
    }
	void ClickMailBtn()
	{
		// When player mail is open and alliance mail is not, all windows close and no new panel
		// opens. Otherwise, after all windows close, an open alliance mail also closes the last UI
		// panel, and then the inbox opens with this role as the recipient.
		if(Game.MailMgr.IsOpenPlayerMail && !Game.MailMgr.IsOpenAllianceMail)
		{
			WorldUIMain.Instance.CloseAllWindows();
			return;
		}
		WorldUIMain.Instance.CloseAllWindows();
		if(Game.MailMgr.IsOpenAllianceMail)
		{
			WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
		}
		GameObject PMobj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailPlayerInboxPlayer", 0);
		if (PMobj == null)
		{
			return;
		}
		MailPlayerInboxPlayer PMail = PMobj.GetComponent<MailPlayerInboxPlayer>();
		PMail.InitSendPlayer(roleName.text, otherInfo.allianceTag, RoleId);
	}

    #endregion
    #region

    public void StatisticsBtn()
    {
        InitRoleStats();

    }
    void InitRoleAttrbute()
    {
        LittleLoading.Close();
     
        InitRoleStats();
    }

    /// <summary>
    /// Rebuilds the stats table. Existing children are hidden, not destroyed. A row is then added
    /// for each RoleStats row with If_Show_1 equal to 1 and StatsType other than 2, followed by the
    /// ranking rows. Reposition lays out the table once all rows exist.
    /// </summary>
    void InitRoleStats()
    {
        //清空
        for (int i = 0; i < RoleOtherStatsParents.transform.childCount; i++)
        {
            RoleOtherStatsParents.transform.GetChild(i).gameObject.SetActive(false);
        }
        SetTitleActive(true);
        int index = 1;

        for (int i = 0; i <= ExlDataMgr.RoleStats.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.RoleStats.GetRowByIndex(i);

            // Rows that come back null are skipped.
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_RoleStats.If_Show_1) == 1 && ((int)row.GetRowField(ExlField_RoleStats.StatsType) != 2))
                {
                    GameObject itemObj = NGUITools.AddChild(RoleOtherStatsParents, Prefab);
                    // Row names use a two-digit ID, so ID 5 becomes Stats105.
                    itemObj.name = "Stats1" + string.Format("{0:d2}", (int)row.GetRowField(ExlField_RoleStats.ID));
                    RoleAttrbuteList item = itemObj.GetComponent<RoleAttrbuteList>();
                    InitRoleAttrbuteList(item, row, index, 1);
                    index++;
                }
            }
        }
		InitOtherRanking ();

        RoleOtherStatsParents.gameObject.GetComponent<UITable>().Reposition();
    }
    void SetTitleActive(bool isavtive)
    {   
        StateTitle.SetActive(isavtive);
        RankTitle.SetActive(isavtive);
    }
	void InitOtherRanking()
	{
		GameObject Prefab = (GameObject)(GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListOther", false, true,true));
		// Ranking rows count up from 60, so the first one has an even index and takes the
		// TY-xinxishensedi background.
		int index = 60;
		for(int i = 0; i < ExlDataMgr.Stats.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.Stats.GetRowByIndex(i);
			if(int.Parse(row.GetRowField(ExlField_Stats.If_Rank).ToString()) == 1)
			{
				GameObject itemObj = NGUITools.AddChild(RoleOtherStatsParents, Prefab);
				itemObj.name = "Stats2" + string.Format("{0:d2}", (int)row.GetRowField(ExlField_RoleStats.ID));
				RoleAttrbuteList item = itemObj.GetComponent<RoleAttrbuteList>();
				int key = int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString());
				// A StatsID found in the ranking dictionary shows its value; any other row shows
				// text 3405.
				if(this._OtherRolePower.ContainsKey(key))
				{
					InitOtherRank(item,row,index, key ,this._OtherRolePower [key],true);
				}
				else
				{
					InitOtherRank(item,row,index, 0 ,0,false);
				}
				index ++;
			}
		}
	}
    #region 属性表现
	void InitRoleAttrbuteList(RoleAttrbuteList list, ExlRow line, int index,int Type)
    {
        list.AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleStats.StatsName).ToString());
        // Alternates backgrounds by row position: even indices get one sprite and odd indices the
        // other.
        if (index % 2 == 0)
        {
            list.AttrbuteBg.spriteName = "TY-xinxishensedi";
        }
        else
        {
            list.AttrbuteBg.spriteName = "a0";
        }
        int type = (int)line.GetRowField(ExlField_RoleStats.StatsID);

				// Type 7 is the share of role data 1 out of data 1 plus 2, as a percentage: 30 and
				// 10 give round(30/40*100), shown as "75%". A zero sum shows "0". Keys 1 and 2
				// must exist, or the dictionary indexer throws.
				if(type == 7)
				{
                    if (OtherRoleData[1] + OtherRoleData[2] == 0)
                    {
                        list.AttrbuteNum.text = "0";

                    }
                    else
                    {
					list.AttrbuteNum.text = Mathf.Round(1f * this.OtherRoleData [1] / (1f * (this.OtherRoleData [1] + this.OtherRoleData [2]))*100) + "%";
                    }
				}
				else if(type == 13)
				{
                    // Type 13 divides data 9 plus 10 by data 11 plus 12, rounded to two decimals:
                    // 5+5 over 3+1 gives 2.5. A zero divisor shows "1".
                    if (OtherRoleData[11] + OtherRoleData[12] == 0)
                    {
                        list.AttrbuteNum.text = "1";
                    }
                    else
                    {
                        list.AttrbuteNum.text = System.Math.Round(1f * (this.OtherRoleData[9] + this.OtherRoleData[10]) / (this.OtherRoleData[11] + this.OtherRoleData[12]), 2).ToString();
                    }
				}
				else
				{
					// Any other type shows the role data stored under that StatsID, which must be
					// present.
					list.AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(OtherRoleData [type]);//其他属性

				}
    }

	//点击设置头衔
	void ClickTitlePanel()
    {

        // The title panel opens only when the client's own title value is 1, and it is given this
        // role's title, ids and name.
        if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
        {
            GameObject heroObj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/RoleAttrbutePrefab/RoleTitlePanel", 0);
            if (heroObj == null)
            {
                return;
            }
            RoleTitlePanel roleTitlePanel = heroObj.GetComponent<RoleTitlePanel>();
            roleTitlePanel.InitRoleTitlePanel(this.gameObject, TitleId, UserId, RoleId, roleName.text);
        }
    }
    #endregion

    #region 榜单
    void InitOtherRank(RoleAttrbuteList list, ExlRow row, int index, int key, int value,bool flag = false)
    {
        if (index % 2 == 0)
        {
            list.AttrbuteBg.spriteName = "TY-xinxishensedi";
        }
        else
        {
            list.AttrbuteBg.spriteName = "a0";
        }
		if(flag)
		{
			list.AttrbuteName.text = ExlField_Stats.GetNameByStatsID(key);
			// The stored ranking value is shown plus one, so 0 displays as 1.
			list.AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(value + 1);


		}
		else
		{
			list.AttrbuteName.text = ExlField_Stats.GetNameByStatsID(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()));

            list.AttrbuteNum.text = ExlDataMgr.GetText(3405);
		}

    }
    #endregion
	public void CloseBtn()
	{
		WorldUIMain.Instance.CloseWindows (null);
	}
    #endregion
}
